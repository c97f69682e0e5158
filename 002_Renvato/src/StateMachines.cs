/// <summary>
/// Three state-machine classes that each take one int argument and share the same base type and
/// interfaces. They differ only in the extra fields they carry between steps. The first holds two
/// operands, a pending awaiter, a result and a public Current value. The third holds one value, an
/// awaiter and Current. The second has only the common argument, state, creating-thread id and step
/// fields.
/// </summary>
static class StateMachines
{
    internal sealed partial class FirstStateMachine : AwaiterBase<int>, IResumable, IAwaiter<int>, IRunnable, IUpdatable
    {
        private int argument;
        private int state;
        private int initialThreadId;
        private int step;
        public int Current;
        private int left;
        private int right;
        /// <summary>
        /// This field holds the awaiter the machine is waiting on between steps. It stays null
        /// until one is assigned.
        /// </summary>
        private IAwaiter<int> awaiter;
        private int result;
        [global::System.Diagnostics.DebuggerHidden]
        public FirstStateMachine(int argument)
        {
            this.argument = argument;
            // The id of the thread that builds the machine is captured here, at construction, not
            // when the machine first runs. The state and step fields stay at zero.
            this.initialThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed partial class SecondStateMachine : AwaiterBase<int>, IResumable, IAwaiter<int>, IRunnable, IUpdatable
    {
        private int argument;
        private int state;
        private int initialThreadId;
        private int step;
        [global::System.Diagnostics.DebuggerHidden]
        public SecondStateMachine(int argument)
        {
            this.argument = argument;
            // This is the same construction pattern as FirstStateMachine, with only the argument
            // and the creating thread recorded.
            this.initialThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }

    internal sealed partial class ThirdStateMachine : AwaiterBase<int>, IResumable, IAwaiter<int>, IRunnable, IUpdatable
    {
        private int argument;
        private int state;
        private int initialThreadId;
        private int step;
        public int Current;
        private int value;
        /// <summary>
        /// Like FirstStateMachine's awaiter, this field is null until a step stores a pending
        /// awaiter in it.
        /// </summary>
        private IAwaiter<int> awaiter;
        [global::System.Diagnostics.DebuggerHidden]
        public ThirdStateMachine(int argument)
        {
            this.argument = argument;
            this.initialThreadId = global::System.Threading.Thread.CurrentThread.ManagedThreadId;
        }
    }
}
