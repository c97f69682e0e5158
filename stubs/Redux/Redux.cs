// Stand-in for the Redux F# store package, which no registry serves: a real store with the
// members the program calls. The reducer makes each new state; subscribers run inside Dispatch.
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Redux.Types
{
    public interface IStore<TState, TAction>
    {
        TState GetState();
        void Dispatch(TAction action);
        IDisposable Subscribe(FSharpFunc<TState, Unit> subscriber);
    }
}

namespace Redux
{
    using Redux.Types;

    public static class Store
    {
        public static IStore<TState, TAction> createStore<TState, TAction>(FSharpFunc<TState, FSharpFunc<TAction, TState>> reducer, TState initialState, FSharpFunc<IStore<TState, TAction>, IStore<TState, TAction>> enhancer)
        {
            return enhancer.Invoke(new ReduxStore<TState, TAction>(reducer, initialState));
        }

        private sealed class ReduxStore<TState, TAction> : IStore<TState, TAction>
        {
            private readonly FSharpFunc<TState, FSharpFunc<TAction, TState>> reducer;
            private readonly List<FSharpFunc<TState, Unit>> subscribers = new List<FSharpFunc<TState, Unit>>();
            private readonly object gate = new object();
            private TState state;

            internal ReduxStore(FSharpFunc<TState, FSharpFunc<TAction, TState>> reducer, TState initialState)
            {
                this.reducer = reducer;
                state = initialState;
            }

            public TState GetState()
            {
                lock (gate) return state;
            }

            public void Dispatch(TAction action)
            {
                TState next;
                FSharpFunc<TState, Unit>[] current;
                lock (gate)
                {
                    state = FSharpFunc<TState, TAction>.InvokeFast(reducer, state, action);
                    next = state;
                    current = subscribers.ToArray();
                }
                foreach (var subscriber in current) subscriber.Invoke(next);
            }

            public IDisposable Subscribe(FSharpFunc<TState, Unit> subscriber)
            {
                lock (gate) subscribers.Add(subscriber);
                return new Subscription(() => { lock (gate) subscribers.Remove(subscriber); });
            }
        }

        private sealed class Subscription : IDisposable
        {
            private readonly Action remove;
            internal Subscription(Action remove) { this.remove = remove; }
            public void Dispose() => remove();
        }
    }
}
