/*
 * Runs a benchmark suite unit by unit and turns the finished run into a scored, checksummed
 * result. suiteFromGroup builds a queue of test units for a group. suiteSubscriber hands each
 * newly seen suite in the store to runSuite, which runs the head unit with the test class for its
 * group. runSuite then either dispatches TestNext with the unit's sub-results or, on the last
 * unit, calls FinishTest. FinishTest merges all sub-results, derives four group scores and their
 * total, signs a Result, saves and optionally submits it, and dispatches TestEnd.
 */
using System;
using FSharpx.Collections;
using Microsoft.FSharp.Core;
using Newtonsoft.Json.Linq;
using ArrayModule = Microsoft.FSharp.Collections.ArrayModule;
using ListModule = Microsoft.FSharp.Collections.ListModule;

namespace Renvato;

public static partial class TestRunner
{
    internal static void FinishTest(FSharpOption<State.TestSources> source, TestTypes.SubResult[] result, Microsoft.FSharp.Core.Unit unitVar)
    {
        var systemInfo = SystemInfo.get();

        // Checked in order: Apple Silicon, then Rosetta, else the third string. The value becomes
        // the Result's seventh argument.
        var sourceInfo  = systemInfo.architecture.IsAppleSilicon ? StringCache.abe(-388416290) : systemInfo.architecture.IsRosetta ? StringCache.abe(-388416300) : StringCache.abe(-388416320);
        var sourceLabel = source == null ? string.Empty :
            source.Value.IsScheduled ? StringCache.abe(-388416263) :
            source.Value.IsGuided ? $"{StringCache.abe(-388427554)}{((State.TestSources.Guided)source.Value).item}" : StringCache.abe(-388416286);

        var isPublic = State.store.GetState().Test.ShouldSubmit;

        // The stored sub-results come first and this last unit's results follow. They are not yet
        // in the state, because runSuite calls FinishTest instead of dispatching TestNext for the
        // final unit.
        var all = ArrayModule.Concat(new[] { State.store.GetState().Test.SubResults, result });

        var cpuSingle  = ResultHelper.getSubResult(all, StringCache.abe(-388431704)) / 10000000;
        var cpuCrypto  = ResultHelper.getSubResult(all, StringCache.abe(-388431716)) / 10000000;
        var m3d        = ResultHelper.getSubResult(all, StringCache.abe(-388431742)) / 10000000;
        var m2d        = ResultHelper.getSubResult(all, StringCache.abe(-388431501));
        var m3eye      = ResultHelper.getSubResult(all, StringCache.abe(-388431705));

        // The fifth root of a product of five weighted factors, which is a geometric mean.
        // Example: 100, 100/2, 100/2, 100/2 and 100/0.05 each weigh in as 100, giving a score of
        // 100. Any zero factor makes cpuScore 0.
        var cpuScore    = (int)Math.Round(Math.Pow(cpuSingle * (cpuCrypto * 2) * (m3d * 2) * (m2d * 2) * (m3eye * 0.05), 1.0 / 5.0), 0);

        var cpu2d       = ResultHelper.getSubResult(all, StringCache.abe(-388431855));
        // Readings of 100 or less score 0. Otherwise the reading is divided by 20 and rounded, so
        // 2500 gives 125.
        var cpu2dScore  = cpu2d > 100 ? (int)Math.Round(cpu2d/20.0, 0) : 0;

        var gpu         = ResultHelper.getSubResult(all, StringCache.abe(-388428523));
        // Both inputs must be positive, which keeps Math.Log off zero. Math.Log is the natural
        // log. Example: memorySize 16384 and gpu 1000 give -405 + 582.2 + 7 ≈ 184.
        var gpuScore    = gpu > 0 && systemInfo.memorySize > 0 ? (int)Math.Round(-405 + 60*Math.Log(systemInfo.memorySize) + gpu*2*0.7/200, 0) : 0;

        var memRead     = ResultHelper.getSubResult(all, StringCache.abe(-388425030));
        var memWrite    = ResultHelper.getSubResult(all, StringCache.abe(-388425072));

        var memAvg      = (memRead + memWrite ) / 2;
        // The mean of read and write, raised to the power 0.72. Example: an average of 10000 gives
        // about 758.6, which rounds to 759.
        var memScore    = memAvg > 0 ? (int)Math.Round(Math.Pow(memAvg, 0.72), 0) : 0;

        var notes       = State.store.GetState().Test.CustomName is not null ? FSharpOption<Notes>.Some(
            new Notes(State.store.GetState().Test.CustomName, null)
        ) : null;

        // The first argument is the overall score: the plain sum of the four group scores.
        var groupResults = new TestTypes.GroupResults(
            (cpuScore + cpu2dScore + gpuScore + memScore),
            cpuScore,
            cpu2dScore,
            gpuScore,
            memScore
        );

        // The checksum slot is an empty string here. result2 fills it once this object exists.
        var result1 = new Result(
            Guid.NewGuid(),
            DateTime.UtcNow,
            string.Empty,
            isPublic,
            sourceLabel,
            notes,
            sourceInfo,
            5000,
            groupResults,
            ArrayModule.Concat(new[] { State.store.GetState().Test.SubResults, result }),
            systemInfo
        );

        // Copies result1 with the third field set to ComputeChecksum(result1). It is built afterwards because
        // ComputeChecksum reads the finished result1.
        Result result2 = new (
            result1.runId,
            result1.runDate,
            ComputeChecksum(result1),
            result1.submittedFlag,
            result1.sourceValue,
            result1.customNameOption,
            result1.appName,
            result1.appVersion,
            result1.groupResultData,
            result1.subResultItems,
            result1.systemInfo
        );

        // The using declaration disposes the context when the method returns, after saving and
        // submitting.
        using var context = new RenvatoDbContext();

        context.Database.EnsureCreated();

        if (sourceLabel.Length > 0)
        {
            ResultData.save(result2, context);
        }

        if (isPublic)
        {
            // Any exception from fetching the account or submitting is swallowed. A failed
            // submission still lets the TestEnd dispatch below run.
            try
            {
                var account = AccountData.getAccount(context);

                Api.submitResult(account, context, result2);
            }
            catch (Exception)
            {
            }
        }

        // The dispatched result is result2, the copy that carries the checksum.
        State.store.Dispatch(State.Actions.NewTestEnd(new State.TestEndAction(result2)));
    }

    public static void runSuite(Queue<TestTypes.Unit> suite, FSharpOption<State.TestSources> source)
    {
        // TryHead yields null for an empty queue, and that case throws.
        var unit = suite.TryHead;

        if (unit == null)
        {
            throw new ApplicationException(StringCache.abe(-388416503));
        }

        // Any tag without its own case runs as a CPU unit.
        var result = unit.Value.group.Tag switch
        {
            TestTypes.Group.Tags.Gpu     => GpuTest.runTestUnit(unit.Value),
            TestTypes.Group.Tags.Cpu     => CpuTest.runTestUnit(unit.Value),
            TestTypes.Group.Tags.Memory  => MemoryTest.runTestUnit(unit.Value),
            TestTypes.Group.Tags.Storage => StorageTest.runTestUnit(unit.Value),
            _ => CpuTest.runTestUnit(unit.Value)
        };

        // A length above one means the head is not the last unit. TestNext lets the state move on,
        // while the last unit ends the run here.
        switch (suite.Length > 1)
        {
            case true:
                State.store.Dispatch(State.Actions.NewTestNext(new State.TestNextAction(result)));
                break;

            case false:
                FinishTest(source, result, null);
                break;
        }
    }

    /// <summary>
    /// Combined groups keep a fixed order: CPU, GPU, memory, then storage. Tags that are not listed
    /// fall back to the full set.
    /// </summary>
    public static Queue<TestTypes.Unit> suiteFromGroup(TestTypes.Group group) => group.Tag switch
    {
        TestTypes.Group.Tags.Cpu => Queue.ofList(CpuTest.testUnits),
        TestTypes.Group.Tags.Gpu => Queue.ofList(GpuTest.testUnits),
        TestTypes.Group.Tags.Memory => Queue.ofList(MemoryTest.testUnits),
        TestTypes.Group.Tags.Storage => Queue.ofList(StorageTest.testUnits),
        TestTypes.Group.Tags.All => Queue.ofList(ListModule.Append(CpuTest.testUnits, ListModule.Append(GpuTest.testUnits, ListModule.Append(MemoryTest.testUnits, StorageTest.testUnits)))),
        TestTypes.Group.Tags.All_No_Gpu => Queue.ofList(ListModule.Append(CpuTest.testUnits, ListModule.Append(MemoryTest.testUnits, StorageTest.testUnits))),
        TestTypes.Group.Tags.All_No_3d => Queue.ofList(ListModule.Append(CpuTest.testUnits, ListModule.Append(GpuTest.testUnitsNo3d, ListModule.Append(MemoryTest.testUnits, StorageTest.testUnits)))),
        TestTypes.Group.Tags.Bottleneck => Queue.ofList(GpuTest.bottleneckTestUnits),
        TestTypes.Group.Tags.All_Reduced_Gpu => Queue.ofList(ListModule.Append(CpuTest.testUnits, ListModule.Append(GpuTest.testUnitsReduced, ListModule.Append(MemoryTest.testUnits, StorageTest.testUnits)))),
        _ => Queue.ofList(ListModule.Append(CpuTest.testUnits, ListModule.Append(GpuTest.testUnits, ListModule.Append(MemoryTest.testUnits, StorageTest.testUnits)))),
    };

    /// <summary>
    /// The suite this subscriber last started on, so a dispatch that leaves the suite as it was does
    /// not run its head unit again.
    /// </summary>
    internal static Queue<TestTypes.Unit> runningSuite;

    /// <summary>
    /// Runs inside every Dispatch: a new suite in the test state (from TestStart, or from TestNext
    /// after a unit) runs its head unit. The whole run therefore ends inside the first Dispatch.
    /// Dispatches nest, so a state that is no longer the store's current one is passed over.
    /// </summary>
    public static void suiteSubscriber(State.AppState state)
    {
        FSharpOption<Queue<TestTypes.Unit>> suite = state.Test.Suite;
        if (suite != null && ReferenceEquals(state, State.store.GetState()) && !ReferenceEquals(suite.Value, runningSuite))
        {
            // This is set before runSuite starts. A nested dispatch made during the run that still
            // holds this same queue instance is then skipped.
            runningSuite = suite.Value;
            runSuite(suite.Value, state.Test.Source);
        }
    }

    /// <summary>
    /// The result's checksum: HMAC-SHA256 of its JSON (with an empty checksum field), as base64.
    /// </summary>
    public static string ComputeChecksum(Result result)
    {
        // The checksum covers the serialized bytes, so changing these settings or Result's
        // serialized fields changes every checksum.
        byte[] json = System.Text.Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(result, Extensions.SerializerSettings));
        // The signer is one shared hash object, and a .NET HashAlgorithm instance is not safe to
        // use from several threads at once.
        lock (HmacSigner.Signer)
        {
            return Convert.ToBase64String(HmacSigner.Signer.ComputeHash(json));
        }
    }

    /// <summary>
    /// An F# function object that maps a JProperty to its name. Instance is a single reusable copy.
    /// </summary>
    [Serializable]
    internal sealed class NameSelector : FSharpFunc<JProperty, string>
    {
        internal static readonly NameSelector Instance = new NameSelector();

        internal NameSelector()
        {
        }

        public override string Invoke(JProperty p)
        {
            return p.Name;
        }
    }
}
