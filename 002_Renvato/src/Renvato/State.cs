/*
 * Holds the application state as immutable records: a bounded queue of events, an access key and a
 * record of the current test run. Changes to that state are described by the six-case Actions
 * union and applied by the pure function reducer, which returns a new AppState from a state and an
 * action. A test run is seeded by TestStart, advanced one unit at a time by TestNext, closed by
 * TestEnd and wiped by CancelTests; AddEvent and SetKey touch only the event queue and the key.
 * Every record and union here implements F# structural equality and hashing field by field, and
 * several are also ordered, so states and actions compare by value. ReducerFunction wraps reducer
 * as an F# function value, and the store property at the end exposes the shared store that
 * dispatches actions through it.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;


namespace Renvato {
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
public static partial class State {
  /// <summary>
  /// Combines the hashes of all eight TestState fields through comp, starting with the last
  /// declared field, subResults, and ending with suite. Each step computes C + (fieldHash + (num
  /// &lt;&lt; 6) + (num &gt;&gt; 2)) with the same constant C. Arithmetic wraps on overflow unless
  /// the project turns on checked arithmetic. The unit argument is never read.
  /// TestState.GetHashCode(IEqualityComparer) calls this, and it must stay in step with
  /// EqualTestStates: a field added to one has to be added to the other, or equal states could hash
  /// differently.
  /// </summary>
  internal static int GetTestStateHash(IEqualityComparer comp, State.TestState @this, Unit unitVar) {
    // The seed is zero, so the first step reduces to C plus the subResults hash, because 0 << 6
    // and 0 >> 2 are both 0.
    int num = 0;
    // The array goes through F# generic hashing with comp, which looks at the elements and not at
    // the array reference, so two equal arrays in different instances give the same hash.
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TestTypes.SubResult[]>(comp, @this.subResultsValue) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<State.TestSources>>(comp, @this.sourceValue) + ((num << 6) + (num >> 2)));
    // A bool adds 1 for true and 0 for false, then the running value is shifted and mixed like
    // every other field.
    num = -1640531527 + ((@this.shouldSubmitValue ? 1 : 0) + ((num << 6) + (num >> 2)));
    // Option fields are null when None, and F# generic hashing gives 0 for null, so a None field
    // adds nothing but the mixing of the previous value.
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.customNameValue) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, @this.threadsValue) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, @this.pathValue) + ((num << 6) + (num >> 2)));
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<Result>>(comp, @this.resultValue) + ((num << 6) + (num >> 2)));
    // The suite queue is folded in last, and the running value is returned as it stands with no
    // final scrambling.
    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>>>(comp, @this.suiteValue) + ((num << 6) + (num >> 2)));
    return num;
  }

  /// <summary>
  /// Drops the unit that has just run from the suite. None, or an empty suite, gives None.
  /// </summary>
  public static FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>> popTestSuite(FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>> suite) {
    // Checks for null before reading Value, because F# represents None as null. An empty queue
    // also maps to None rather than Some(empty), so the end of the suite always looks the same to
    // callers. Example: a queue of three units gives Some of the last two; a queue of one gives
    // Some of an empty queue; the next call with that empty queue gives None.
    return suite == null || suite.Value.IsEmpty ? null : FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>>.Some(suite.Value.Tail);
  }

  /// <summary>
  /// Field-by-field equality of two TestStates with the given comparer, in declaration order.
  /// </summary>
  internal static bool EqualTestStates(State.TestState @this, State.TestState obj, IEqualityComparer comp, Unit unitVar) {
    // Stops at the first field that differs, starting with suite. comp is passed to every option
    // and array comparison, while shouldSubmit is compared as a plain bool. The unit argument is
    // unused. TestState.Equals(TestState, IEqualityComparer) calls this only after checking that
    // obj is not null.
    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>>>(comp, @this.suiteValue, obj.suiteValue)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<Result>>(comp, @this.resultValue, obj.resultValue)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.pathValue, obj.pathValue)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, @this.threadsValue, obj.threadsValue)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, @this.customNameValue, obj.customNameValue)
      && @this.shouldSubmitValue == obj.shouldSubmitValue
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<State.TestSources>>(comp, @this.sourceValue, obj.sourceValue)
      && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TestTypes.SubResult[]>(comp, @this.subResultsValue, obj.subResultsValue);
  }

  /// <summary>
  /// Marks reducer as an F# function of two curried arguments, state then action, so F# callers can
  /// apply it partially. Each branch builds a new AppState and leaves the input untouched. Events
  /// and key are carried over unchanged except in the branch that changes them.
  /// </summary>
  [CompilationArgumentCounts(new int[] { 1, 1 })]
  public static State.AppState reducer(State.AppState state, State.Actions action) {
    // Dispatch uses the integer tag that each Actions subclass passes to the base constructor: 0
    // AddEvent, 1 SetKey, 2 TestStart, 3 TestNext, 4 TestEnd, 5 CancelTests. Tag 0 has no case
    // label and is handled by default.
    switch (action.Tag)
    {
      // SetKey replaces only the key. The event queue and the test record are reused as the same
      // instances.
      case 1:
      {
        Actions.SetKey setKey = (Actions.SetKey) action;
        return new State.AppState(state.eventsValue, setKey.item.keyValue, state.testValue);
      }
      // TestStart builds a fresh TestState from the start action. The suite is wrapped in Some
      // even when it is empty, the result is cleared to None and the sub-results restart from an
      // empty array. Any earlier test state, including its collected sub-results, is dropped.
      case 2:
      {
        Actions.TestStart testStart = (Actions.TestStart) action;
        State.TestStartAction start = testStart.item;
        // Array.Empty returns a shared zero-length array, so this branch and CancelTests can share
        // one empty instance. Nothing writes into it, because TestNext builds a new array by
        // concatenation.
        return new State.AppState(state.eventsValue, state.keyValue, new State.TestState(FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>>.Some(start.suiteValue), null, start.pathValue, start.threadsValue, start.customNameValue, start.shouldSubmitValue, start.sourceValue, Array.Empty<TestTypes.SubResult>()));
      }
      // TestNext records one finished unit. Its sub-results are appended after those already
      // collected, and popTestSuite removes the head of the suite. Example: stored [a, b] plus
      // incoming [c] gives [a, b, c], and a suite of two units becomes a suite of one. The result
      // stays None while the run goes on.
      case 3:
      {
        Actions.TestNext testNext = (Actions.TestNext) action;
        TestTypes.SubResult[] subResults = testNext.item.subResultsValue;
        // This branch dereferences the current test record, so TestNext needs state.testValue to
        // be non-null. It is non-null after any earlier TestStart, TestEnd or CancelTests.
        State.TestState test = state.testValue;
        // ArrayModule.Concat copies the list [old; new] into a new array, so neither input array
        // is modified and the old sub-results always come first.
        TestTypes.SubResult[] allSubResults = ArrayModule.Concat<TestTypes.SubResult>(FSharpList<TestTypes.SubResult[]>.Cons(test.subResultsValue, FSharpList<TestTypes.SubResult[]>.Cons(subResults, FSharpList<TestTypes.SubResult[]>.Empty)));
        // Passing null as the result keeps it None during the run. Path, threads, custom name,
        // submit flag and source are copied unchanged from the current record.
        return new State.AppState(state.eventsValue, state.keyValue, new State.TestState(popTestSuite(test.suiteValue), null, test.pathValue, test.threadsValue, test.customNameValue, test.shouldSubmitValue, test.sourceValue, allSubResults));
      }
      // TestEnd stores the final result as Some(result) and sets the suite to None, which ends the
      // run. The collected sub-results and the run settings are kept, so the finished run can
      // still be read.
      case 4:
      {
        Actions.TestEnd testEnd = (Actions.TestEnd) action;
        Result result = testEnd.item.resultValue;
        State.TestState test = state.testValue;
        return new State.AppState(state.eventsValue, state.keyValue, new State.TestState(null, FSharpOption<Result>.Some(result), test.pathValue, test.threadsValue, test.customNameValue, test.shouldSubmitValue, test.sourceValue, test.subResultsValue));
      }
      // CancelTests discards the whole run: every option becomes None, shouldSubmit becomes false
      // and the sub-results become empty. The events and the key are kept.
      case 5:
        return new State.AppState(state.eventsValue, state.keyValue, new State.TestState(null, null, null, null, null, false, null, Array.Empty<TestTypes.SubResult>()));
      // Only tag 0, AddEvent, reaches this branch. The cast would throw InvalidCastException if an
      // object of any other subclass arrived here.
      default:
      {
        Actions.AddEvent addEvent = (Actions.AddEvent) action;
        State.Event newEvent = addEvent.item.eventValue;
        FSharpx.Collections.Queue<State.Event> events;
        // Caps the queue at 1000 entries. At exactly 1000, the new event is appended and then Tail
        // drops the head, which is the oldest entry, so the length stays 1000. Example: 1000
        // events become 1001 after Conj and 1000 after Tail, while 999 events simply become 1000.
        if (state.eventsValue.Length == 1000)
        {
          events = state.eventsValue.Conj(newEvent).Tail;
        }
        else
          events = state.eventsValue.Conj(newEvent);
        // Only the event queue changes; the key and the test record are the same instances as in
        // the input state.
        return new State.AppState(events, state.keyValue, state.testValue);
      }
    }
  }

  /// <summary>
  /// Event is one entry of the event log: an actor id, a code, a source and optional free-form
  /// properties. Unlike the other records here it is CLI-mutable, so it has a parameterless
  /// constructor and settable properties and can be filled in field by field. Setting a field after
  /// the Event is stored changes the hash and equality of every AppState whose queue holds it.
  /// </summary>
  [System.Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Event : IEquatable<Event>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string actorIdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string codeValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string sourceValue;
    /// <summary>
    /// An F# option of object: null when None, otherwise any boxed value, compared and hashed with
    /// F# generic equality rather than by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<object> propertiesValue;
    
    /// <summary>
    /// DynamicDependency tells the IL trimmer to keep Event's public and non-public fields and
    /// properties whenever this constructor is kept.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.Event))]
    public Event(string actor_id,string code,string source,FSharpOption<object> properties)
    {
      this.actorIdValue = actor_id;
      this.codeValue = code;
      this.sourceValue = source;
      this.propertiesValue = properties;
    }
    /// <summary>
    /// The parameterless constructor leaves every field null, so properties starts as None and all
    /// three strings as null. The hash and equality code below accepts null strings.
    /// </summary>
    public Event() {}
    
    /// <summary>
    /// Field index 0 in F# record order. The setter writes straight to the backing field with no
    /// validation.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string actor_id 
    {
      [DebuggerNonUserCode]
      get { return this.actorIdValue; }
      [DebuggerNonUserCode]
      set { this.actorIdValue = value; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string code 
    {
      [DebuggerNonUserCode]
      get { return this.codeValue; }
      [DebuggerNonUserCode]
      set { this.codeValue = value; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string source 
    {
      [DebuggerNonUserCode]
      get { return this.sourceValue; }
      [DebuggerNonUserCode]
      set { this.sourceValue = value; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<object> properties 
    {
      [DebuggerNonUserCode]
      get { return this.propertiesValue; }
      [DebuggerNonUserCode]
      set { this.propertiesValue = value; }
    }
    
    /// <summary>
    /// Formats the event through F# printf with a cached format string. Every record ToString in
    /// this file uses the same cache key.
    /// </summary>
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.Event, string>>(new PrintfFormat<FSharpFunc<State.Event, string>, Unit, string, string, State.Event>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    /// <summary>
    /// Hashes properties first through comp, then source, code and actor id with
    /// string.GetHashCode, so the string fields ignore comp and a null string adds 0. Each step
    /// uses the same mixing formula as GetTestStateHash. Example: an Event from the parameterless
    /// constructor has properties None, which hashes to 0, giving C after the first step; three
    /// zero string hashes are then mixed into that value.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        // properties comes first, the reverse of the declaration order.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<object>>(comp, this.propertiesValue) + (num << 6) + (num >> 2));
        string obj1 = this.sourceValue;
                        int obj2;
                        if (obj1 != null) {
        obj2 = obj1.GetHashCode();
                        } else {
                            obj2 = 0;
                        };
        // Mixes the source hash into the running value.
        num = -1640531527 + (obj2 + (num << 6) + (num >> 2));
        string obj3 = this.codeValue;
                        int obj4;
                        if (obj3 != null) {
        obj4 = obj3.GetHashCode();
                        } else {
                            obj4 = 0;
                        };
        num = -1640531527 + (obj4 + (num << 6) + (num >> 2));
        string obj5 = this.actorIdValue;
                        int obj6;
                        if (obj5 != null) {
        obj6 = obj5.GetHashCode();
                        } else {
                            obj6 = 0;
                        };
        // The actor id is mixed last, and the result is returned directly.
        return -1640531527 + (obj6 + (num << 6) + (num >> 2));
      }
      
      
      return 0;
    }
    /// <summary>
    /// Uses the F# generic equality comparer, so .NET callers such as Dictionary get the same
    /// structural hash that F# code gets.
    /// </summary>
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Compares the three strings with ordinal string.Equals, under which two nulls are equal, and
    /// compares only properties through comp. A null obj gives false.
    /// </summary>
    public bool Equals(State.Event obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          if (string.Equals(this.actorIdValue, obj.actorIdValue))
          {
            if (string.Equals(this.codeValue, obj.codeValue))
            {
              if (string.Equals(this.sourceValue, obj.sourceValue))
              {
                result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<object>>(comp, this.propertiesValue, obj.propertiesValue);
              }
              else
                result = false;
            }
            else
              result = false;
          }
          else
            result = false;
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    /// <summary>
    /// Returns false, without throwing, when obj is null or is not an Event.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.Event v2 = obj as State.Event;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Same field order as the comparer overload, but properties is compared with ER equality,
    /// under which NaN equals NaN, as IEquatable requires.
    /// </summary>
    public bool Equals(State.Event obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (string.Equals(this.actorIdValue, obj.actorIdValue))
          {
            if (string.Equals(this.codeValue, obj.codeValue))
            {
              if (string.Equals(this.sourceValue, obj.sourceValue))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<object>>(this.propertiesValue, obj.propertiesValue);
              }
              
              return false;
            }
            
            return false;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    /// <summary>
    /// Routes to the typed overload. Any non-Event, including null, gives false.
    /// </summary>
    public sealed override bool Equals(object obj) 
    {
      State.Event v2 = obj as State.Event;
      return v2 != null && Equals(v2);
    }
  }
  
  
  /// <summary>
  /// AppState is the whole store state: the bounded event queue, the current key and the test
  /// record. It has only getters, so reducer replaces it rather than editing it.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AppState : IEquatable<AppState>, IStructuralEquatable
  {
    /// <summary>
    /// An FSharpx queue: Conj adds at the back and Tail removes from the front, which the AddEvent
    /// branch of reducer relies on when it drops the oldest event.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpx.Collections.Queue<State.Event> eventsValue;
    /// <summary>
    /// Changed only by the SetKey branch of reducer. It may be null, and the hash and equality code
    /// accept that.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string keyValue;
    /// <summary>
    /// The hash and equality methods and the TestNext and TestEnd branches of reducer all
    /// dereference this, so it is expected to be non-null.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal State.TestState testValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.AppState))]
    public AppState(FSharpx.Collections.Queue<State.Event> events,string key,State.TestState test)
    {
      this.eventsValue = events;
      this.keyValue = key;
      this.testValue = test;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpx.Collections.Queue<State.Event> Events 
    {
      [DebuggerNonUserCode]
      get { return this.eventsValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string Key 
    {
      [DebuggerNonUserCode]
      get { return this.keyValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public State.TestState Test 
    {
      [DebuggerNonUserCode]
      get { return this.testValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.AppState, string>>(new PrintfFormat<FSharpFunc<State.AppState, string>, Unit, string, string, State.AppState>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    /// <summary>
    /// Mixes test, then key, then events. test goes through its own GetHashCode(comp); key uses
    /// string.GetHashCode, with null giving 0; events uses F# generic hashing through comp.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        // Calling GetHashCode on a null testValue would throw NullReferenceException.
        num = -1640531527 + (this.testValue.GetHashCode(comp) + (num << 6) + (num >> 2));
        string obj1 = this.keyValue;
                        int obj2;
                        if (obj1 != null) {
        obj2 = obj1.GetHashCode();
                        } else {
                            obj2 = 0;
                        };
        num = -1640531527 + (obj2 + (num << 6) + (num >> 2));
        // The queue is hashed structurally through comp, so two queues with equal events in the
        // same order hash alike.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpx.Collections.Queue<State.Event>>(comp, this.eventsValue) + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Compares events first, then the key with ordinal string equality, then the test record
    /// through comp. The first mismatch returns false.
    /// </summary>
    public bool Equals(State.AppState obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpx.Collections.Queue<State.Event>>(comp, this.eventsValue, obj.eventsValue))
          {
            if (string.Equals(this.keyValue, obj.keyValue))
            {
              // Hands comp down to TestState, which passes it on to EqualTestStates.
              result = this.testValue.Equals(obj.testValue, comp);
            }
            else
              result = false;
          }
          else
            result = false;
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.AppState v2 = obj as State.AppState;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Same order as the comparer overload, but the queue uses ER equality and the test record uses
    /// TestState.Equals(TestState).
    /// </summary>
    public bool Equals(State.AppState obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpx.Collections.Queue<State.Event>>(this.eventsValue, obj.eventsValue))
          {
            if (string.Equals(this.keyValue, obj.keyValue))
            {
              return this.testValue.Equals(obj.testValue);
            }
            
            return false;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.AppState v2 = obj as State.AppState;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// TestState describes one test run. suite holds the units still to run, result holds the outcome
  /// once TestEnd arrives, subResults gathers the per-unit outcomes, and the remaining fields are
  /// the settings given at TestStart. Hashing and comparer-based equality are done by
  /// GetTestStateHash and EqualTestStates in State.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TestState : IEquatable<TestState>, IStructuralEquatable
  {
    /// <summary>
    /// None when no run is active, as after TestEnd or CancelTests; Some of a possibly empty queue
    /// while a run is in progress.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>> suiteValue;
    /// <summary>
    /// None while a run is in progress; set only by the TestEnd branch of reducer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<Result> resultValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> pathValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> threadsValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> customNameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool shouldSubmitValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<State.TestSources> sourceValue;
    /// <summary>
    /// Grows by concatenation on each TestNext. The reducer branches that build it from scratch use
    /// an array, Array.Empty or a concatenation, and TestEnd carries the existing one over.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TestTypes.SubResult[] subResultsValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.TestState))]
    public TestState(FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>> suite,FSharpOption<Result> result,FSharpOption<string> path,FSharpOption<int> threads,FSharpOption<string> customName,bool shouldSubmit,FSharpOption<State.TestSources> source,TestTypes.SubResult[] subResults)
    {
      this.suiteValue = suite;
      this.resultValue = result;
      this.pathValue = path;
      this.threadsValue = threads;
      this.customNameValue = customName;
      this.shouldSubmitValue = shouldSubmit;
      this.sourceValue = source;
      this.subResultsValue = subResults;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>> Suite 
    {
      [DebuggerNonUserCode]
      get { return this.suiteValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<Result> Result 
    {
      [DebuggerNonUserCode]
      get { return this.resultValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Path 
    {
      [DebuggerNonUserCode]
      get { return this.pathValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> Threads 
    {
      [DebuggerNonUserCode]
      get { return this.threadsValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> CustomName 
    {
      [DebuggerNonUserCode]
      get { return this.customNameValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool ShouldSubmit 
    {
      [DebuggerNonUserCode]
      get { return this.shouldSubmitValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpOption<State.TestSources> Source 
    {
      [DebuggerNonUserCode]
      get { return this.sourceValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public TestTypes.SubResult[] SubResults 
    {
      [DebuggerNonUserCode]
      get { return this.subResultsValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestState, string>>(new PrintfFormat<FSharpFunc<State.TestState, string>, Unit, string, string, State.TestState>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    /// <summary>
    /// Delegates to GetTestStateHash, passing null for the unused unit argument.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        return State.GetTestStateHash(comp, this, null);
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    public bool Equals(State.TestState obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          // Field-by-field comparison with comp is done by EqualTestStates.
          result = State.EqualTestStates(this, obj, comp, null);
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.TestState v2 = obj as State.TestState;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Walks the same eight fields in the same order as EqualTestStates, but with ER equality and
    /// no comparer. Keep the two in step when a field is added.
    /// </summary>
    public bool Equals(State.TestState obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<FSharpx.Collections.Queue<TestTypes.Unit>>>(this.suiteValue, obj.suiteValue))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<Result>>(this.resultValue, obj.resultValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.pathValue, obj.pathValue))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.threadsValue, obj.threadsValue))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.customNameValue, obj.customNameValue))
                  {
                    if (this.shouldSubmitValue == obj.shouldSubmitValue)
                    {
                      if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<State.TestSources>>(this.sourceValue, obj.sourceValue))
                      {
                        // The array is compared element by element under ER equality, not by
                        // reference.
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TestTypes.SubResult[]>(this.subResultsValue, obj.subResultsValue);
                      }
                      
                      return false;
                    }
                    
                    return false;
                  }
                  
                  return false;
                }
                
                return false;
              }
              
              return false;
            }
            
            return false;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.TestState v2 = obj as State.TestState;
      return v2 != null && Equals(v2);
    }
  }
  /// <summary>
  /// TestSources is a three-case union that marks the source of a test run: User, Guided with a
  /// string item, and Scheduled. User and Scheduled carry no data and are shared singletons, so a
  /// type test with is identifies the case. Values order by case index, User 0 &lt; Guided 1 &lt;
  /// Scheduled 2, and two Guided values are further ordered by their strings, compared ordinally.
  /// </summary>
  [System.Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public abstract class TestSources : IEquatable<TestSources>, IStructuralEquatable, IComparable<TestSources>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Created once when the type is initialised; the User property always returns this instance.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly TestSources _unique_User = new _User();
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly TestSources _unique_Scheduled = new _Scheduled();
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
    [DebuggerNonUserCode]
    internal TestSources() {}
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static State.TestSources User
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      [DebuggerNonUserCode]
      get { return TestSources._unique_User; }
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsUser
    {
      [DebuggerNonUserCode]
      get { return this is TestSources._User; }
    }
    
    /// <summary>
    /// Allocates a new Guided on every call, so two Guided values with the same item are equal by
    /// value but are not the same reference.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static State.TestSources NewGuided(string item)
    {
      return new TestSources.Guided(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGuided
    {
      [DebuggerNonUserCode]
      get { return this is TestSources.Guided; }
    }
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static State.TestSources Scheduled
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      [DebuggerNonUserCode]
      get { return TestSources._unique_Scheduled; }
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsScheduled
    {
      [DebuggerNonUserCode]
      get { return this is TestSources._Scheduled; }
    }
    
    
    /// <summary>
    /// The tag is computed from the runtime type rather than stored: Scheduled gives 2, Guided 1,
    /// and anything else 0, which is User.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get
      {
        int result;
        if (this is TestSources._Scheduled)
        {
          result = 2;
        }
        else if (this is TestSources.Guided)
        {
          result = 1;
        }
        else
          result = 0;
        return result;
      }
    }
    
    /// <summary>
    /// Text for the DebuggerDisplay attribute. It uses a different cached format string than
    /// ToString.
    /// </summary>
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestSources, string>>(new PrintfFormat<FSharpFunc<State.TestSources, string>, Unit, string, string, string>(StringCache.abe(-388427012))).Invoke(this);
    }
    
    
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestSources, string>>(new PrintfFormat<FSharpFunc<State.TestSources, string>, Unit, string, string, State.TestSources>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    /// <summary>
    /// Orders by case index first, then compares two Guided values with string.CompareOrdinal on
    /// their items. Example: User against Scheduled returns 0 - 2 = -2; Guided "a" against Guided
    /// "b" returns a negative ordinal result. A null obj returns 1, so null sorts before any value.
    /// </summary>
    public int CompareTo(State.TestSources obj)
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          int num;
          State.TestSources v1_1=this;
          int num3;
          if (v1_1 is TestSources._Scheduled)
          {
            num3 = 2;
          }
          else if (v1_1 is TestSources.Guided)
          {
            num3 = 1;
          }
          else
            num3 = 0;
          num = num3;
          int num1;
          State.TestSources v5=obj;
          int num4;
          if (v5 is TestSources._Scheduled)
          {
            num4 = 2;
          }
          else if (v5 is TestSources.Guided)
          {
            num4 = 1;
          }
          else
            num4 = 0;
          num1 = num4;
          if (num == num1)
          {
            // Equal tags together with this being Guided mean obj is Guided too, so the second
            // cast cannot fail.
            if (this is TestSources.Guided)
            {
              TestSources.Guided v2 = (TestSources.Guided) this;
              TestSources.Guided v4 = (TestSources.Guided) v5;
              return string.CompareOrdinal(v2.item, v4.item);
            }
            
            return 0;
          }
          
          // The difference of case indexes is returned as is; only its sign carries meaning.
          return num - num1;
        }
        
        return 1;
      }
      
      return obj == null ? 0 : -1;
    }
    /// <summary>
    /// Casts obj: a value of another type throws InvalidCastException, while null passes the cast
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
         return CompareTo((State.TestSources) obj);
    }
    /// <summary>
    /// Same ordering as the typed CompareTo. comp is not used, because the only payload is a string
    /// that is compared ordinally.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      State.TestSources v1 = (State.TestSources) obj;
      if (this != null)
      {
        if (!(v1 == null))
        {
          int num;
          State.TestSources v1_1=this;
          int num3;
          if (v1_1 is TestSources._Scheduled)
          {
            num3 = 2;
          }
          else if (v1_1 is TestSources.Guided)
          {
            num3 = 1;
          }
          else
            num3 = 0;
          num = num3;
          int num1;
          State.TestSources v5=v1;
          int num4;
          if (v5 is TestSources._Scheduled)
          {
            num4 = 2;
          }
          else if (v5 is TestSources.Guided)
          {
            num4 = 1;
          }
          else
            num4 = 0;
          num1 = num4;
          if (num == num1)
          {
            if (this is TestSources.Guided)
            {
              TestSources.Guided v2 = (TestSources.Guided) this;
              TestSources.Guided v4 = (TestSources.Guided) v5;
              return string.CompareOrdinal(v2.item, v4.item);
            }
            
            return 0;
          }
          
          return num - num1;
        }
        
        return 1;
      }
      
      if (v1 != null)
      {
        
        return -1;
      }
      
      return 0;
    }
    /// <summary>
    /// Guided seeds the mix with 1 and folds in the item's string hash, with a null item counting
    /// as 0. The data-free cases return their case index directly. Example: a Guided with a null
    /// item gives C + (0 + 64 + 0) = -1640531463, while Scheduled gives 2 and User gives 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        if (this is TestSources.Guided)
        {
          TestSources.Guided v2 = (TestSources.Guided) this;
          num = 1;
          string item = v2.item;
                        int obj1;
                        if (item != null) {
          obj1 = item.GetHashCode();
                        } else {
                            obj1 = 0;
                        };
          return -1640531527 + (obj1 + (num << 6) + (num >> 2));
        }
        
        State.TestSources v1=this;
        if (v1 is TestSources._Scheduled)
        {
          return 2;
        }
        
        if (v1 is TestSources.Guided)
        {
          return 1;
        }
        
        return 0;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Two values are equal when their case indexes match and, for Guided, their items match by
    /// ordinal string.Equals. comp plays no part.
    /// </summary>
    public bool Equals(State.TestSources obj, IEqualityComparer comp) 
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          int num;
          State.TestSources v1=this;
          int num3;
          if (v1 is TestSources._Scheduled)
          {
            num3 = 2;
          }
          else if (v1 is TestSources.Guided)
          {
            num3 = 1;
          }
          else
            num3 = 0;
          num = num3;
          int num1;
          State.TestSources v5=obj;
          int num4;
          if (v5 is TestSources._Scheduled)
          {
            num4 = 2;
          }
          else if (v5 is TestSources.Guided)
          {
            num4 = 1;
          }
          else
            num4 = 0;
          num1 = num4;
          if (num == num1)
          {
            if (this is TestSources.Guided)
            {
              TestSources.Guided v2 = (TestSources.Guided) this;
              TestSources.Guided v4 = (TestSources.Guided) v5;
              return string.Equals(v2.item, v4.item);
            }
            
            return true;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    /// <summary>
    /// Returns false for null or for a non-TestSources obj instead of throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.TestSources v2 = obj as State.TestSources;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Same logic as the comparer overload: the only payload is a string, so ER and comparer
    /// equality cannot differ here.
    /// </summary>
    public bool Equals(State.TestSources obj) 
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          int num;
          State.TestSources v1=this;
          int num3;
          if (v1 is TestSources._Scheduled)
          {
            num3 = 2;
          }
          else if (v1 is TestSources.Guided)
          {
            num3 = 1;
          }
          else
            num3 = 0;
          num = num3;
          int num1;
          State.TestSources v5=obj;
          int num4;
          if (v5 is TestSources._Scheduled)
          {
            num4 = 2;
          }
          else if (v5 is TestSources.Guided)
          {
            num4 = 1;
          }
          else
            num4 = 0;
          num1 = num4;
          if (num == num1)
          {
            if (this is TestSources.Guided)
            {
              TestSources.Guided v2 = (TestSources.Guided) this;
              TestSources.Guided v4 = (TestSources.Guided) v5;
              return string.Equals(v2.item, v4.item);
            }
            
            return true;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.TestSources v2 = obj as State.TestSources;
      return v2 != null && Equals(v2);
    }
    /// <summary>
    /// _User has no fields; its only instance is _unique_User.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TestSources.UserView))]
    internal class _User : TestSources
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      internal _User () {}
    }
    
    /// <summary>
    /// Debugger proxy shown in place of a _User; it holds the case object and exposes nothing else.
    /// </summary>
    [SpecialName]
    internal class UserView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TestSources._User _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      public UserView(TestSources._User obj)
      {
        _obj = obj;
      }
    }
    
    /// <summary>
    /// _Scheduled has no fields; its only instance is _unique_Scheduled.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TestSources.ScheduledView))]
    internal class _Scheduled : TestSources
    {
      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      internal _Scheduled () {}
    }
    
    [SpecialName]
    internal class ScheduledView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TestSources._Scheduled _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      public ScheduledView(TestSources._Scheduled obj)
      {
        _obj = obj;
      }
    }
    
    /// <summary>
    /// Guided is public so callers can read Item. Its constructor is internal, so values are
    /// created through NewGuided.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(TestSources.GuidedView))]
    public class Guided : TestSources
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly string item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      internal Guided(string item)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy that shows the Item of a Guided value.
    /// </summary>
    [SpecialName]
    internal class GuidedView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TestSources.Guided _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(TestSources))]
      [DebuggerNonUserCode]
      public GuidedView(TestSources.Guided obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public string Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
  }
  
  /// <summary>
  /// Payload of a TestStart action: the queue of units to run and the run settings that reducer
  /// copies into a fresh TestState. Here suite is a plain queue, which reducer wraps in Some, and
  /// there is no result or sub-result field, because those start empty.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TestStartAction : IEquatable<TestStartAction>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpx.Collections.Queue<TestTypes.Unit> suiteValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<State.TestSources> sourceValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> pathValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<int> threadsValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal FSharpOption<string> customNameValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal bool shouldSubmitValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.TestStartAction))]
    public TestStartAction(FSharpx.Collections.Queue<TestTypes.Unit> suite,FSharpOption<State.TestSources> source,FSharpOption<string> path,FSharpOption<int> threads,FSharpOption<string> customName,bool shouldSubmit)
    {
      this.suiteValue = suite;
      this.sourceValue = source;
      this.pathValue = path;
      this.threadsValue = threads;
      this.customNameValue = customName;
      this.shouldSubmitValue = shouldSubmit;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpx.Collections.Queue<TestTypes.Unit> Suite 
    {
      [DebuggerNonUserCode]
      get { return this.suiteValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<State.TestSources> Source 
    {
      [DebuggerNonUserCode]
      get { return this.sourceValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpOption<string> Path 
    {
      [DebuggerNonUserCode]
      get { return this.pathValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpOption<int> Threads 
    {
      [DebuggerNonUserCode]
      get { return this.threadsValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpOption<string> CustomName 
    {
      [DebuggerNonUserCode]
      get { return this.customNameValue; }
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool ShouldSubmit 
    {
      [DebuggerNonUserCode]
      get { return this.shouldSubmitValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestStartAction, string>>(new PrintfFormat<FSharpFunc<State.TestStartAction, string>, Unit, string, string, State.TestStartAction>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    /// <summary>
    /// Hashes from the last field, shouldSubmit, back to suite, with the same mixing step as the
    /// other records.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        num = -1640531527 + ((this.shouldSubmitValue ? 1 : 0) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.customNameValue) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<int>>(comp, this.threadsValue) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, this.pathValue) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<State.TestSources>>(comp, this.sourceValue) + (num << 6) + (num >> 2));
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpx.Collections.Queue<TestTypes.Unit>>(comp, this.suiteValue) + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Compares the fields in declaration order, passing comp to the queue and option comparisons,
    /// and ends with the bool.
    /// </summary>
    public bool Equals(State.TestStartAction obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpx.Collections.Queue<TestTypes.Unit>>(comp, this.suiteValue, obj.suiteValue))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<State.TestSources>>(comp, this.sourceValue, obj.sourceValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.pathValue, obj.pathValue))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<int>>(comp, this.threadsValue, obj.threadsValue))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, this.customNameValue, obj.customNameValue))
                  {
                    result = this.shouldSubmitValue == obj.shouldSubmitValue;
                  }
                  else
                    result = false;
                }
                else
                  result = false;
              }
              else
                result = false;
            }
            else
              result = false;
          }
          else
            result = false;
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.TestStartAction v2 = obj as State.TestStartAction;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Same order as the comparer overload but with ER equality and no comparer.
    /// </summary>
    public bool Equals(State.TestStartAction obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpx.Collections.Queue<TestTypes.Unit>>(this.suiteValue, obj.suiteValue))
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<State.TestSources>>(this.sourceValue, obj.sourceValue))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.pathValue, obj.pathValue))
              {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<int>>(this.threadsValue, obj.threadsValue))
                {
                  if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(this.customNameValue, obj.customNameValue))
                  {
                    return this.shouldSubmitValue == obj.shouldSubmitValue;
                  }
                  
                  return false;
                }
                
                return false;
              }
              
              return false;
            }
            
            return false;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.TestStartAction v2 = obj as State.TestStartAction;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// Payload of a TestNext action: the sub-results of the unit that has just finished, which
  /// reducer appends to the run. It is also ordered, by F# structural comparison of the array.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TestNextAction : IEquatable<TestNextAction>, IStructuralEquatable, IComparable<TestNextAction>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal TestTypes.SubResult[] subResultsValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.TestNextAction))]
    public TestNextAction(TestTypes.SubResult[] subResult)
    {
      this.subResultsValue = subResult;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public TestTypes.SubResult[] SubResult 
    {
      [DebuggerNonUserCode]
      get { return this.subResultsValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestNextAction, string>>(new PrintfFormat<FSharpFunc<State.TestNextAction, string>, Unit, string, string, State.TestNextAction>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    /// <summary>
    /// Compares the arrays through the default F# generic comparer. A null obj gives 1, and two
    /// nulls give 0.
    /// </summary>
    public int CompareTo(State.TestNextAction obj)
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TestTypes.SubResult[]>(LanguagePrimitives.GenericComparer, this.subResultsValue, obj.subResultsValue);
        }
        
        return 1;
      }
      
      return obj == null ? 0 : -1;
    }
    public int CompareTo(object obj)
    {
         return CompareTo((State.TestNextAction) obj);
    }
    /// <summary>
    /// Same as the typed overload, except that comp is passed through to the element comparison.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      State.TestNextAction v1 = (State.TestNextAction) obj;
      if (this != null)
      {
        if (!(v1 == null))
        {
          
          return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<TestTypes.SubResult[]>(comp, this.subResultsValue, v1.subResultsValue);
        }
        
        return 1;
      }
      
      if (v1 != null) return -1 ;
      return 0;
    }
    /// <summary>
    /// Single-field hash: with a zero seed the result is C plus the array hash. Example: an array
    /// whose hash is h gives C + h.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<TestTypes.SubResult[]>(comp, this.subResultsValue) + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Array equality goes through comp, element by element.
    /// </summary>
    public bool Equals(State.TestNextAction obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          result = LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<TestTypes.SubResult[]>(comp, this.subResultsValue, obj.subResultsValue);
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.TestNextAction v2 = obj as State.TestNextAction;
      return v2 != null && Equals(v2, comp);
    }
    public bool Equals(State.TestNextAction obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<TestTypes.SubResult[]>(this.subResultsValue, obj.subResultsValue);
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.TestNextAction v2 = obj as State.TestNextAction;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// Payload of a TestEnd action: the final Result, which reducer stores in the test record as
  /// Some(result).
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TestEndAction : IEquatable<TestEndAction>, IStructuralEquatable, IComparable<TestEndAction>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Result resultValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.TestEndAction))]
    public TestEndAction(Result result)
    {
      this.resultValue = result;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Result Result 
    {
      [DebuggerNonUserCode]
      get { return this.resultValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.TestEndAction, string>>(new PrintfFormat<FSharpFunc<State.TestEndAction, string>, Unit, string, string, State.TestEndAction>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    /// <summary>
    /// Delegates the ordering to Result's CompareTo(object, IComparer) with the default F# generic
    /// comparer. A null obj gives 1.
    /// </summary>
    public int CompareTo(State.TestEndAction obj)
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          IComparer genericComparer = LanguagePrimitives.GenericComparer;
          return this.resultValue.CompareTo((object) obj.resultValue, genericComparer);
        }
        
        return 1;
      }
      
      return obj == null ? 0 : -1;
    }
    public int CompareTo(object obj)
    {
         return CompareTo((State.TestEndAction) obj);
    }
    /// <summary>
    /// Same as the typed overload, but the caller's comp is passed to Result.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      State.TestEndAction v1 = (State.TestEndAction) obj;
      if (this != null)
      {
        if (!(v1 == null))
        {
          return this.resultValue.CompareTo((object) v1.resultValue, comp);
        }
        
        return 1;
      }
      
      if (v1 != null)
      {
        
        return -1;
      }
      
      return 0;
    }
    /// <summary>
    /// The hash is C plus Result's own GetHashCode(comp), because the seed is zero.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        num = -1640531527 + (this.resultValue.GetHashCode(comp) + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Equality is delegated to Result's comparer-based Equals.
    /// </summary>
    public bool Equals(State.TestEndAction obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          result = this.resultValue.Equals(obj.resultValue, comp);
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.TestEndAction v2 = obj as State.TestEndAction;
      return v2 != null && Equals(v2, comp);
    }
    public bool Equals(State.TestEndAction obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          
          return this.resultValue.Equals(obj.resultValue);
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.TestEndAction v2 = obj as State.TestEndAction;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// Payload of a SetKey action: the new key string. Ordered by ordinal string comparison.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class KeyAction : IEquatable<KeyAction>, IStructuralEquatable, IComparable<KeyAction>, IComparable, IStructuralComparable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal string keyValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.KeyAction))]
    public KeyAction(string key)
    {
      this.keyValue = key;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string Key 
    {
      [DebuggerNonUserCode]
      get { return this.keyValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.KeyAction, string>>(new PrintfFormat<FSharpFunc<State.KeyAction, string>, Unit, string, string, State.KeyAction>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    /// <summary>
    /// string.CompareOrdinal ranks null below any string and treats two nulls as equal, so null
    /// keys sort first.
    /// </summary>
    public int CompareTo(State.KeyAction obj)
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          return string.CompareOrdinal(this.keyValue, obj.keyValue);
        }
        
        return 1;
      }
      
      return obj == null ? 0 : -1;
    }
    public int CompareTo(object obj)
    {
         return CompareTo((State.KeyAction) obj);
    }
    public int CompareTo(object obj, IComparer comp)
    {
      State.KeyAction v1 = (State.KeyAction) obj;
      if (this != null)
      {
        if (!(v1 == null))
        {
          
          return string.CompareOrdinal(this.keyValue, v1.keyValue);
        }
        
        return 1;
      }
      
      if (v1 != null)
      {
        
        return -1;
      }
      
      return 0;
    }
    /// <summary>
    /// Example: a null key adds 0, so the result is C + 0 = -1640531527; any other key gives C plus
    /// its string hash. The hash ignores comp.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        string obj1 = this.keyValue;
                        int obj2;
                        if (obj1 != null) {
        obj2 = obj1.GetHashCode();
                        } else {
                            obj2 = 0;
                        };
        num = -1640531527 + (obj2 + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Ordinal equality through string.Equals; comp is not consulted.
    /// </summary>
    public bool Equals(State.KeyAction obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          
          result = string.Equals(this.keyValue, obj.keyValue);
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.KeyAction v2 = obj as State.KeyAction;
      return v2 != null && Equals(v2, comp);
    }
    public bool Equals(State.KeyAction obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          
          return string.Equals(this.keyValue, obj.keyValue);
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.KeyAction v2 = obj as State.KeyAction;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// Payload of an AddEvent action, wrapping one Event. It has no ordering because Event has none.
  /// </summary>
  [System.Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class EventAction : IEquatable<EventAction>, IStructuralEquatable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal State.Event eventValue;
    
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(State.EventAction))]
    public EventAction(State.Event @event)
    {
      this.eventValue = @event;
    }
    
    
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public State.Event Event 
    {
      [DebuggerNonUserCode]
      get { return this.eventValue; }
    }
    
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.EventAction, string>>(new PrintfFormat<FSharpFunc<State.EventAction, string>, Unit, string, string, State.EventAction>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    /// <summary>
    /// The hash is C plus the Event's comparer-based hash. A null eventValue would throw
    /// NullReferenceException here.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        num = -1640531527 + (this.eventValue.GetHashCode(comp) + (num << 6) + (num >> 2));
        return num;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Delegates to Event.Equals(Event, IEqualityComparer), so only the properties field uses comp.
    /// eventValue must be non-null on this side.
    /// </summary>
    public bool Equals(State.EventAction obj, IEqualityComparer comp) 
    {
      bool result;
      if (this != null)
      {
        if (!(obj == null))
        {
          result = this.eventValue.Equals(obj.eventValue, comp);
        }
        else
          result = false;
      }
      else
        result = obj == null;
      return result;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.EventAction v2 = obj as State.EventAction;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Uses Event's IEquatable Equals, which compares properties with ER equality.
    /// </summary>
    public bool Equals(State.EventAction obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          
          return this.eventValue.Equals(obj.eventValue);
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.EventAction v2 = obj as State.EventAction;
      return v2 != null && Equals(v2);
    }
  }
  
  /// <summary>
  /// Actions is the six-case union of reducer inputs. Each case stores its tag in _tag through the
  /// base constructor: AddEvent 0, SetKey 1, TestStart 2, TestNext 3, TestEnd 4, and CancelTests 5,
  /// which has no payload and is a plain Actions instance shared through _unique_CancelTests.
  /// reducer switches on Tag, so a new case needs both an unused tag and a matching reducer branch.
  /// </summary>
  [System.Serializable]
  [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class Actions : IEquatable<Actions>, IStructuralEquatable
  {
    /// <summary>
    /// Set once in the constructor. Tag and every IsX property read it, and equality compares it
    /// before any cast.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly int _tag;
    /// <summary>
    /// The single CancelTests value. It is a base Actions rather than a subclass, which is why it
    /// carries no payload.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal static readonly Actions _unique_CancelTests = new Actions(5);
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicNestedTypes | DynamicallyAccessedMemberTypes.NonPublicNestedTypes | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
    [DebuggerNonUserCode]
    internal Actions(int _tag) 
    { 
      this._tag = _tag;
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    [DebuggerNonUserCode]
    public static State.Actions NewAddEvent(State.EventAction item)
    {
      return new Actions.AddEvent(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAddEvent
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 0; }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    [DebuggerNonUserCode]
    public static State.Actions NewSetKey(State.KeyAction item)
    {
      return new Actions.SetKey(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSetKey
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 1; }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    [DebuggerNonUserCode]
    public static State.Actions NewTestStart(State.TestStartAction item)
    {
      return new Actions.TestStart(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTestStart
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 2; }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    [DebuggerNonUserCode]
    public static State.Actions NewTestNext(State.TestNextAction item)
    {
      return new Actions.TestNext(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTestNext
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 3; }
    }
    
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    [DebuggerNonUserCode]
    public static State.Actions NewTestEnd(State.TestEndAction item)
    {
      return new Actions.TestEnd(item);
    }
    
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTestEnd
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 4; }
    }
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static State.Actions CancelTests
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      [DebuggerNonUserCode]
      get { return Actions._unique_CancelTests; }
    }
    
    
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCancelTests
    {
      [DebuggerNonUserCode]
      get { return this.Tag == 5; }
    }
    
    /// <summary>
    /// Returns the stored tag; unlike TestSources.Tag, no type tests are needed.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag {
      [DebuggerNonUserCode]
      get 
      {
        return this._tag;
      }
    }
    
    
    
    
    [DebuggerNonUserCode]
    [SpecialName]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.Actions, string>>(new PrintfFormat<FSharpFunc<State.Actions, string>, Unit, string, string, string>(StringCache.abe(-388427012))).Invoke(this);
    }
    public override string ToString() 
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<State.Actions, string>>(new PrintfFormat<FSharpFunc<State.Actions, string>, Unit, string, string, State.Actions>(StringCache.abe(-388430450))).Invoke(this);
    }
    
    
    
    
    
    
    /// <summary>
    /// For payload cases, the case index seeds the mix and the payload's comparer-based hash is
    /// folded in once. Example: SetKey seeds 1, giving C + (h + 64 + 0) where h is the KeyAction
    /// hash; AddEvent seeds 0, giving C + h. CancelTests has no payload and returns its tag, 5.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) 
    {
      if (this != null)
      {
        
        int num = 0;
        if (this is Actions.AddEvent)
        {
          Actions.AddEvent v2 = (Actions.AddEvent) this;
          num = 0;
          num = -1640531527 + (v2.item.GetHashCode(comp) + (num << 6) + (num >> 2));
          return num;
        }
        
        if (this is Actions.SetKey)
        {
          Actions.SetKey v4 = (Actions.SetKey) this;
          num = 1;
          num = -1640531527 + (v4.item.GetHashCode(comp) + (num << 6) + (num >> 2));
          return num;
        }
        
        if (this is Actions.TestStart)
        {
          Actions.TestStart v6 = (Actions.TestStart) this;
          num = 2;
          num = -1640531527 + (v6.item.GetHashCode(comp) + (num << 6) + (num >> 2));
          return num;
        }
        
        if (this is Actions.TestNext)
        {
          Actions.TestNext v8 = (Actions.TestNext) this;
          num = 3;
          num = -1640531527 + (v8.item.GetHashCode(comp) + (num << 6) + (num >> 2));
          return num;
        }
        
        if (this is Actions.TestEnd)
        {
          Actions.TestEnd v10 = (Actions.TestEnd) this;
          num = 4;
          num = -1640531527 + (v10.item.GetHashCode(comp) + (num << 6) + (num >> 2));
          return num;
        }
        
        // Reached only by CancelTests, the one tagged value without a subclass.
        return this._tag;
      }
      
      
      return 0;
    }
    public sealed override int GetHashCode() 
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    
    
    /// <summary>
    /// Actions with different tags are unequal without any look at their payloads. With equal tags,
    /// the type test on this picks the case, and the cast of obj cannot fail because each tag
    /// belongs to exactly one subclass. Two CancelTests values fall through to true.
    /// </summary>
    public bool Equals(State.Actions obj, IEqualityComparer comp) 
    {
      if (this != null)
      {
        if (!(obj == null))
        {
          if (this._tag == obj._tag)
          {
             
            if (this is Actions.AddEvent)
            {
              Actions.AddEvent v2 = (Actions.AddEvent) this;
              Actions.AddEvent v3 = (Actions.AddEvent) obj;
              return v2.item.Equals(v3.item, comp);
            }
            
            if (this is Actions.SetKey)
            {
              Actions.SetKey v6 = (Actions.SetKey) this;
              Actions.SetKey v7 = (Actions.SetKey) obj;
              return v6.item.Equals(v7.item, comp);
            }
            
            if (this is Actions.TestStart)
            {
              Actions.TestStart v10 = (Actions.TestStart) this;
              Actions.TestStart v11 = (Actions.TestStart) obj;
              return v10.item.Equals(v11.item, comp);
            }
            
            if (this is Actions.TestNext)
            {
              Actions.TestNext v14 = (Actions.TestNext) this;
              Actions.TestNext v15 = (Actions.TestNext) obj;
              return v14.item.Equals(v15.item, comp);
            }
            
            if (this is Actions.TestEnd)
            {
              Actions.TestEnd v18 = (Actions.TestEnd) this;
              Actions.TestEnd v19 = (Actions.TestEnd) obj;
              return v18.item.Equals(v19.item, comp);
            }
            
            return true;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public bool Equals(object obj, IEqualityComparer comp) 
    {
      State.Actions v2 = obj as State.Actions;
      return v2 != null && Equals(v2, comp);
    }
    /// <summary>
    /// Same structure as the comparer overload, but each payload is compared with its IEquatable
    /// Equals.
    /// </summary>
    public bool Equals(State.Actions obj) 
    {
      if (this != null)
      {
        if (obj != null)
        {
          if (this._tag == obj._tag)
          {
             
            if (this is Actions.AddEvent)
            {
              Actions.AddEvent v2 = (Actions.AddEvent) this;
              Actions.AddEvent v3 = (Actions.AddEvent) obj;
              return v2.item.Equals(v3.item);
            }
            
            if (this is Actions.SetKey)
            {
              Actions.SetKey v5 = (Actions.SetKey) this;
              Actions.SetKey v6 = (Actions.SetKey) obj;
              return v5.item.Equals(v6.item);
            }
            
            if (this is Actions.TestStart)
            {
              Actions.TestStart v9 = (Actions.TestStart) this;
              Actions.TestStart v10 = (Actions.TestStart) obj;
              return v9.item.Equals(v10.item);
            }
            
            if (this is Actions.TestNext)
            {
              Actions.TestNext v12 = (Actions.TestNext) this;
              Actions.TestNext v13 = (Actions.TestNext) obj;
              return v12.item.Equals(v13.item);
            }
            
            if (this is Actions.TestEnd)
            {
              Actions.TestEnd v16 = (Actions.TestEnd) this;
              Actions.TestEnd v17 = (Actions.TestEnd) obj;
              return v16.item.Equals(v17.item);
            }
            
            return true;
          }
          
          return false;
        }
        
        return false;
      }
      
      return obj == null;
    }
    public sealed override bool Equals(object obj) 
    {
      State.Actions v2 = obj as State.Actions;
      return v2 != null && Equals(v2);
    }
    /// <summary>
    /// AddEvent passes tag 0 to the base, so reducer's default branch receives it.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Actions.AddEventView))]
    public class AddEvent : Actions
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly State.EventAction item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      internal AddEvent(State.EventAction item) : base(0)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public State.EventAction Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy showing the EventAction payload of an AddEvent.
    /// </summary>
    [SpecialName]
    internal class AddEventView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Actions.AddEvent _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      public AddEventView(Actions.AddEvent obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public State.EventAction Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
    
    /// <summary>
    /// SetKey passes tag 1, matching reducer's first case.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Actions.SetKeyView))]
    public class SetKey : Actions
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly State.KeyAction item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      internal SetKey(State.KeyAction item) : base(1)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public State.KeyAction Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy showing the KeyAction payload of a SetKey.
    /// </summary>
    [SpecialName]
    internal class SetKeyView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Actions.SetKey _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      public SetKeyView(Actions.SetKey obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public State.KeyAction Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
    
    /// <summary>
    /// TestStart passes tag 2, which makes reducer build a fresh TestState.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Actions.TestStartView))]
    public class TestStart : Actions
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly State.TestStartAction item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      internal TestStart(State.TestStartAction item) : base(2)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public State.TestStartAction Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy showing the TestStartAction payload.
    /// </summary>
    [SpecialName]
    internal class TestStartView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Actions.TestStart _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      public TestStartView(Actions.TestStart obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [DebuggerNonUserCode]
      public State.TestStartAction Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
    
    /// <summary>
    /// TestNext passes tag 3, which makes reducer pop the suite and append sub-results.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Actions.TestNextView))]
    public class TestNext : Actions
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly State.TestNextAction item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      internal TestNext(State.TestNextAction item) : base(3)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public State.TestNextAction Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy showing the TestNextAction payload.
    /// </summary>
    [SpecialName]
    internal class TestNextView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Actions.TestNext _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      public TestNextView(Actions.TestNext obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [DebuggerNonUserCode]
      public State.TestNextAction Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
    
    /// <summary>
    /// TestEnd passes tag 4, which makes reducer store the result and clear the suite.
    /// </summary>
    [System.Serializable]
    [SpecialName]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [DebuggerTypeProxy(typeof(Actions.TestEndView))]
    public class TestEnd : Actions
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal readonly State.TestEndAction item;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      internal TestEnd(State.TestEndAction item) : base(4)
      {
        this.item = item;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public State.TestEndAction Item
      {
        [DebuggerNonUserCode]
        get { return this.item; }
      }
    }
    
    /// <summary>
    /// Debugger proxy showing the TestEndAction payload.
    /// </summary>
    [SpecialName]
    internal class TestEndView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Actions.TestEnd _obj;

      [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(Actions))]
      [DebuggerNonUserCode]
      public TestEndView(Actions.TestEnd obj)
      {
        _obj = obj;
      }
      
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [DebuggerNonUserCode]
      public State.TestEndAction Item
      {
        [DebuggerNonUserCode]
        get { return _obj.item; }
      }
    }
  }
  


      /// <summary>
      /// Wraps reducer as a two-argument F# function value, so it can be passed where an FSharpFunc
      /// is expected. Invoke with both arguments calls reducer directly, without building an
      /// intermediate closure for the first argument.
      /// </summary>
      [System.Serializable]
      internal sealed class ReducerFunction : OptimizedClosures.FSharpFunc<State.AppState, State.Actions, State.AppState> {
        [DebuggerNonUserCode]
        internal ReducerFunction() {
        }
        /// <summary>
        /// The class holds no state, so one shared instance serves every caller.
        /// </summary>
        internal static readonly State.ReducerFunction Instance = new State.ReducerFunction();
        public override State.AppState Invoke(State.AppState state, State.Actions action) {
          return State.reducer(state, action);
        }
      }
  
  
      /// <summary>
      /// An F# function that returns the store it is given, unchanged; it is also a stateless
      /// singleton.
      /// </summary>
      [System.Serializable]
      internal sealed class IdentityFunction : FSharpFunc<Redux.Types.IStore<State.AppState, State.Actions>, Redux.Types.IStore<State.AppState, State.Actions>> {
        [DebuggerNonUserCode]
        internal IdentityFunction() {
        }
        internal static readonly State.IdentityFunction Instance = new State.IdentityFunction();
        public override Redux.Types.IStore<State.AppState, State.Actions> Invoke(Redux.Types.IStore<State.AppState, State.Actions> x) {
          return x;
        }
      }
  
  /// <summary>
  /// Exposes the application store as a module value. Each read returns whatever AppStore.Store
  /// holds, so all readers share that store and dispatch through it.
  /// </summary>
  [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Value)]
  public static Redux.Types.IStore<State.AppState, State.Actions> store {
    get {
      return AppStore.Store;
    }
  }
}
}
