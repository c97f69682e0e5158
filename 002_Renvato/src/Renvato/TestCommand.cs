/*
 * Runs a benchmark test suite chosen from parsed command-line arguments and renders the stored
 * result as JSON, CSV or an indented text report. run reads the group, path, thread count, custom
 * name and flags, and dispatches a test-start action to the shared store. It then reads the result
 * back from the store's state, so the dispatch has to have produced a result before GetState is
 * read. Argument cases are addressed by building F# quotations at runtime from union case names,
 * which is the form Argu's GetResult and TryGetResult take to identify a case.
 */
using System.Text.RegularExpressions;

namespace Renvato;

using System;
using System.IO;
using System.Linq;
using Argu;
using FSharp.Json;
using Microsoft.FSharpLu.Json;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Quotations;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;
using static CommandTypes;
using static Export;
using static State;
using static TestRunner;
using static TestTypes;

public static class TestCommand
{
    public static RenvatoDbContext DbContext => PrimaryDatabase.Context;
    
    /// <summary>
    /// The run id is included only for submitted results. Any score that is zero or negative
    /// becomes None, which is null at runtime, so NullValueHandling.Ignore drops that key; for
    /// example, a cpuScore of 0 leaves no CPU entry in the JSON.
    /// </summary>
    public static string formatJson(Result result)
    {
        var id = result.submittedFlag ? FSharpOption<string>.Some($"{result.runId}") : null;
        int i;
        var subResults = result.subResultItems;
        // Throws before any scores are read if the sub-result array is missing.
        if (subResults == null)
        {
            throw new ArgumentNullException("result");
        }

        // Copies each sub-result's group, key and value into the flat serialisable type, keeping
        // their order.
        var simple = new SimpleSubResult[subResults.Length];
        for (i = 0; i < simple.Length; i++)
        {
            var subResult = subResults[i];
            simple[i] = new SimpleSubResult(subResult.group, subResult.key, subResult.value);
        }

        // The timestamp is the local time at which the result is formatted, not the time the test
        // ran.
        var simpleResult = new SimpleResult(SystemInfo.getSimple(), DateTime.Now, id, new SimpleScores(
                result.groupResultData.score <= 0 ? null : FSharpOption<int>.Some(result.groupResultData.score),
                result.groupResultData.cpuScore <= 0 ? null : FSharpOption<int>.Some(result.groupResultData.cpuScore),
                result.groupResultData.gpuScore <= 0 ?null : FSharpOption<int>.Some(result.groupResultData.gpuScore),
                result.groupResultData.memoryScore <= 0 ? null :FSharpOption<int>.Some(result.groupResultData.memoryScore),
                result.groupResultData.storageScore <= 0 ? null : FSharpOption<int>.Some(result.groupResultData.storageScore)
            ),
            simple);
        return JsonConvert.SerializeObject(simpleResult, Formatting.Indented, RemoveNullSettings.settings);
    }

    public static string formatHuman(Result result)
    {
        // The first GPU value is scaled down by 10,000,000 and rounded to a whole number, so
        // 123,456,789 prints as 12.
        var gpuScore = Math.Round(ResultHelper.getResult(result, StringCache.abe(-388431704)) / 10000000, 0);
        // Only the dedicated-disk value passes through getGraphicsValue before printing; every
        // other benchmark value is printed as getResult returns it.
        var dedicatedDiskValue = ResultHelper.getGraphicsValue(ResultHelper.getResult(result, StringCache.abe(-388431812)));
        var msg = string.Format(
            @"
    {0}

    Renvato Scores
    ------------------

        Total Score: {1}
        CPU Score: {2}
        Memory Score: {3}
        GPU Score: {4}
        Disk Score: {5}

    Benchmarks
    ----------

    GPU
    ~~~

        Score: {6}
        SD: {7}
        Pixel-Shader: {8}
        Vertex-Shader: {9}

    Dedicated Disk
    ~~~~~~~~~~~~~~

        Cached-Disk-Read: {10}
        Cached-Disk-Write: {11}

    Shared Disk
    ~~~~~~~~~~~

        Cached-Shared-Disk-Read: {12}
        Cached-Shared-Disk-Write: {13}

    Memory
    ~~~~~~

        Large-Block-Cached-Read: {14}
        Large-Block-Cached-Write: {15}
        Large-Block-Read: {16}
        Large-Block-Write: {17}

    CPU
    ~~~

        Cpu-Fibonacci: {18}",
            SystemInfo.formatHuman(),
            result.groupResultData.score,
            result.groupResultData.cpuScore,
            result.groupResultData.memoryScore,
            result.groupResultData.gpuScore,
            result.groupResultData.storageScore,
            gpuScore,
            ResultHelper.getResult(result, StringCache.abe(-388431501)),
            ResultHelper.getResult(result, StringCache.abe(-388431705)),
            dedicatedDiskValue,
            ResultHelper.getResult(result, StringCache.abe(-388431855)),
            ResultHelper.getResult(result, StringCache.abe(-388424836)),
            ResultHelper.getResult(result, StringCache.abe(-388425085)),
            ResultHelper.getResult(result, StringCache.abe(-388428523)),
            ResultHelper.getResult(result, StringCache.abe(-388428508)),
            ResultHelper.getResult(result, StringCache.abe(-388425072)),
            ResultHelper.getResult(result, StringCache.abe(-388425030)),
            ResultHelper.getResult(result, StringCache.abe(-388425009)),
            ResultHelper.getResult(result, StringCache.abe(-388424995))
        );

        // Splitting on '\n' leaves any trailing '\r' on a line, but \s also matches '\r', so such
        // lines still count as blank. This drops the empty first line from the verbatim string and
        // every spacer line between sections.
        var lines = msg.Split(new[] { '\n' });
        var regex = new Regex(@"^\s*$");
        var filtered = lines.Where(line => !regex.IsMatch(line)); // remove whitespace lines
        var joined = string.Join("\n", filtered);

        // The comparison section is appended after filtering, so its blank lines are kept, and it
        // is keyed by runId.
        if (result.submittedFlag) joined = string.Format(@"{0}
    Comparison
    ~~~~~~~~~~

        Https://benchmarks.example/compare?compare_ids={1}", joined, result.runId);
        return joined;
    }

    public static string formatCsv(Result result, bool includeHeaders)
    {
        // Wraps the single result in a one-element array for the shared csv helper; includeHeaders
        // controls the header row.
        return csv(new[] { result }, includeHeaders);
    }

    public static string run(ParseResults<TestArgs> options)
    {
        // The group defaults to All when no TestFlag argument is given.
        var group = options.GetResult(ArgCase<TestTypes.Group>("TestFlag"), FSharpOption<TestTypes.Group>.Some(TestTypes.Group.All), null);

        // Only groups that include the storage tests get a path; the other groups pass None.
        var needsPath = group.Tag switch
        {
            TestTypes.Group.Tags.Storage or TestTypes.Group.Tags.All or TestTypes.Group.Tags.All_No_Gpu
                or TestTypes.Group.Tags.All_Reduced_Gpu or TestTypes.Group.Tags.All_No_3d => true,
            _ => false
        };

        FSharpOption<string> path = null;
        if (needsPath)
        {
            var pathArg = options.TryGetResult(ArgCase<string>("Path"), null);
            // Falls back to the system temp directory when no Path argument was supplied.
            path = FSharpOption<string>.Some(pathArg == null ? Path.GetTempPath() : pathArg.Value);
        }

        var threadsArg = options.TryGetResult(ArgCase<int>("Threads"), null);
        // The thread count defaults to the processor count reported by SystemInfo.
        var threads = FSharpOption<int>.Some(threadsArg == null ? SystemInfo.get().cpuProcessorCount : threadsArg.Value);

        // Any group tag not listed here throws, asking for an argument.
        var suite = group.Tag switch
        {
            TestTypes.Group.Tags.Cpu => suiteFromGroup(TestTypes.Group.Cpu),
            TestTypes.Group.Tags.Gpu => suiteFromGroup(TestTypes.Group.Gpu),
            TestTypes.Group.Tags.Memory => suiteFromGroup(TestTypes.Group.Memory),
            TestTypes.Group.Tags.Storage => suiteFromGroup(TestTypes.Group.Storage),
            TestTypes.Group.Tags.All => suiteFromGroup(TestTypes.Group.All),
            TestTypes.Group.Tags.All_No_Gpu => suiteFromGroup(TestTypes.Group.All_No_Gpu),
            TestTypes.Group.Tags.All_Reduced_Gpu => suiteFromGroup(TestTypes.Group.All_Reduced_Gpu),
            TestTypes.Group.Tags.All_No_3d => suiteFromGroup(TestTypes.Group.All_No_3d),
            _ => throw new Exception("An argument is required.\n")
        };

        // Only the full-suite groups set a source: three are User and All_No_3d is Scheduled.
        // Single-component groups leave it None.
        var source = group.Tag switch
        {
            TestTypes.Group.Tags.All => FSharpOption<TestSources>.Some(TestSources.User),
            TestTypes.Group.Tags.All_No_Gpu => FSharpOption<TestSources>.Some(TestSources.User),
            TestTypes.Group.Tags.All_Reduced_Gpu => FSharpOption<TestSources>.Some(TestSources.User),
            TestTypes.Group.Tags.All_No_3d => FSharpOption<TestSources>.Some(TestSources.Scheduled),
            _ => null
        };

        var customName = options.TryGetResult(ArgCase<string>("CustomName"), null);
        var customName1 = customName == null ? null : FSharpOption<string>.Some(customName.Value);

        var formatOpt = options.TryGetResult(ArgCase("Submit"), null);
        // Submission needs both the Submit flag and a User source, so single-group runs and
        // All_No_3d runs never submit, even when the flag is given.
        var submit = formatOpt != null && formatOpt.Value.Tag == TestArgs.Tags.Submit && source != null &&
                     source.Equals(FSharpOption<TestSources>.Some(TestSources.User));

        var set = options.TryGetResult(ArgCase("No_Headers"), null);
        // Only the Csv branch below reads this flag, where it turns off the header row.
        var noHeaders = set != null && set.Value.Tag == TestArgs.Tags.No_Headers;

        // The result is not returned by this call; it is read from the store's state afterwards.
        store.Dispatch(Actions.NewTestStart(new TestStartAction(
            suite,
            source,
            path,
            threads,
            customName1,
            submit
        )));

        var result = store.GetState().Test.Result;
        // A missing result after the dispatch is treated as a failure rather than producing empty
        // output.
        if (result == null) throw new Exception("Couldn't get result");

        var format = result.Value;

        // The output type defaults to Human, and any type other than Json or Csv is also rendered
        // by formatHuman.
        switch (options.GetResult(ArgCase<OutputType>("TestOutput"), FSharpOption<OutputType>.Some(OutputType.Human), null).Tag)
        {
            case OutputType.Tags.Json:
                return formatJson(format);
            case OutputType.Tags.Csv:
                return csv(new[] { format }, !noHeaders);
            default:
                return formatHuman(format);
        }
    }

    /// <summary>
    /// Single throws when no case, or more than one case, has this name, so a misspelled name fails
    /// on the first lookup.
    /// </summary>
    private static UnionCaseInfo FindArgCase(string caseName)
    {
        return FSharpType.GetUnionCases(typeof(TestArgs), null).Single(c => c.Name == caseName);
    }

    /// <summary>
    /// Builds the quotation "fun value -&gt; Case value" for a union case that carries one field of
    /// type TField.
    /// </summary>
    private static FSharpExpr<FSharpFunc<TField, TestArgs>> ArgCase<TField>(string caseName)
    {
        var field = new FSharpVar("value", typeof(TField), null);
        var body = FSharpExpr.NewUnionCase(FindArgCase(caseName), ListModule.OfSeq(new[] { FSharpExpr.Var(field) }));
        return FSharpExpr.Cast<FSharpFunc<TField, TestArgs>>(FSharpExpr.Lambda(field, body));
    }

    /// <summary>
    /// Builds a quotation of a field-less case value, used for flags such as Submit and No_Headers.
    /// </summary>
    private static FSharpExpr<TestArgs> ArgCase(string caseName)
    {
        return FSharpExpr.Cast<TestArgs>(FSharpExpr.NewUnionCase(FindArgCase(caseName), FSharpList<FSharpExpr>.Empty));
    }

    public class RemoveNullSettings
    {
        /// <summary>
        /// Each read builds a new settings instance, so a caller that changes it does not affect
        /// later calls.
        /// </summary>
        public static JsonSerializerSettings settings
        {
            get
            {
                // The contract resolver requires non-option properties to be present, while null
                // values, including None options, are omitted from the output.
                var settings = new JsonSerializerSettings
                {
                    ContractResolver = new Microsoft.FSharpLu.Json.Compact.Strict.RequireNonOptionalPropertiesContractResolver(),
                    NullValueHandling = NullValueHandling.Ignore
                };
                // Adds the FSharpLu compact converter so that F# union values in the result are
                // written in compact form.
                settings.Converters.Add(new CompactUnionJsonConverter(FSharpOption<bool>.Some(true), FSharpOption<bool>.Some(true)));
                return settings;
            }
        }
    }
}
