/*
 * Creates one shared Redux store over AppState and Actions when the class is first used, so every
 * caller dispatches to the same state. The store starts from an empty event queue, an empty
 * string, and a TestState whose flag is false and whose sub-result array is empty.
 */
using Microsoft.FSharp.Core;
using Redux;
using Redux.Types;
using static Renvato.State;

static class AppStore
{
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly IStore<AppState, Actions> Store;

    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    static AppStore()
    {
        Store = Redux.Store.createStore<AppState, Actions>(ReducerFunction.Instance, new global::Renvato.State.AppState(FSharpx.Collections.Queue.empty<global::Renvato.State.Event>(), string.Empty, new global::Renvato.State.TestState(default, default, default, default, default, false, default, global::System.Array.Empty<global::Renvato.TestTypes.SubResult>())), IdentityFunction.Instance);
    }
}
