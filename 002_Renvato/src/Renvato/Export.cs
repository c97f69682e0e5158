/*
 * Turns an array of benchmark results into one of two tabular forms: a CSV string built in memory,
 * or an Excel workbook written to disk through ClosedXML. Both exporters emit the same 27 fields
 * in the same order, and they read the same result keys through ResultHelper.getResult. Both
 * derive the CPU score column and the graphics column in the same way. Changing a column in one
 * exporter without the other makes the two outputs disagree.
 */
using System;
using System.Linq;
using ClosedXML.Excel;
using Microsoft.FSharp.Core;

namespace Renvato
{
    public static class Export
    {
        /// <summary>
        /// Returns the header line (when requested) followed by one formatted row per result; with
        /// an empty array the result is just the header or an empty string.
        /// </summary>
        public static string csv(Result[] results, bool includeHeaders)
        {
            // Acts as an accumulator: each loop pass rebuilds the whole string from its previous
            // value plus the new row.
            string csv = string.Empty;
            if (includeHeaders)
            {
                csv = StringCache.abe(-388425725);
            }
            // Rows come out in array order; the method does no sorting or filtering.
            for (int index = 0; index < results.Length; index++)
            {
                Result result = results[index];
                // Scales the raw value down by 10,000,000 and rounds to a whole number. For
                // example, 12,345,678,901 becomes 1234.5678901 and then 1235. Math.Round defaults
                // to banker's rounding, so an exact midpoint such as 2.5 rounds to 2.
                double cpuScore = Math.Round(ResultHelper.getResult(result, StringCache.abe(-388431704)) / 10000000.0, 0);
                // Passes the raw value through ResultHelper.getGraphicsValue instead of writing it
                // as stored, and the Excel export does the same for its column 18.
                double gpuGraphics = ResultHelper.getGraphicsValue(ResultHelper.getResult(result, StringCache.abe(-388431812)));
                // Builds the F# format by appending 28 "%P()" placeholders to the cached prefix.
                // These are filled in order from the 28 captured arguments below. The first
                // argument is the string built so far, and the other 27 are the row's fields. The
                // placeholder count, the argument count and the long generic tuple type must all
                // stay in step when a column is added or removed.
                var format = new PrintfFormat<string, Unit, string, string, Tuple<string, DateTime, string, string, string, int, string, Tuple<int, int, string, int, int, int, int, Tuple<int, double, double, double, double, double, double, Tuple<double, double, double, double, double, double, double>>>>>(
                    StringCache.abe(-388424881) + string.Concat(Enumerable.Repeat("%P()", 28)),
                    new object[]
                    {
                        csv,
                        result.runDate,
                        result.systemInfo.platform.ToString(),
                        result.systemInfo.partStrings.cpu,
                        result.systemInfo.partStrings.gpu,
                        result.systemInfo.memorySize,
                        result.systemInfo.os,
                        result.systemInfo.cpuClock,
                        result.systemInfo.cpuProcessorCount,
                        result.systemInfo.partStrings.storage,
                        result.groupResultData.score,
                        result.groupResultData.cpuScore,
                        result.groupResultData.gpuScore,
                        result.groupResultData.memoryScore,
                        result.groupResultData.storageScore,
                        cpuScore,
                        ResultHelper.getResult(result, StringCache.abe(-388431501)),
                        ResultHelper.getResult(result, StringCache.abe(-388431705)),
                        gpuGraphics,
                        ResultHelper.getResult(result, StringCache.abe(-388431855)),
                        ResultHelper.getResult(result, StringCache.abe(-388424836)),
                        ResultHelper.getResult(result, StringCache.abe(-388425085)),
                        ResultHelper.getResult(result, StringCache.abe(-388428523)),
                        ResultHelper.getResult(result, StringCache.abe(-388428508)),
                        ResultHelper.getResult(result, StringCache.abe(-388425072)),
                        ResultHelper.getResult(result, StringCache.abe(-388425030)),
                        ResultHelper.getResult(result, StringCache.abe(-388425009)),
                        ResultHelper.getResult(result, StringCache.abe(-388424995))
                    },
                    null);
                // Renders the format, so csv now holds every earlier row plus this one.
                csv = PrintfModule.PrintFormatToStringThen<string>(format);
            }
            // The string is returned and not written anywhere; the caller decides where it goes.
            return csv;
        }

        /// <summary>
        /// Writes a single-sheet workbook to path: one header row, then one row per result. The
        /// using declaration disposes the workbook once the method ends, after SaveAs has run.
        /// </summary>
        public static void excel(Result[] results, string path)
        {
            using XLWorkbook workbook = new XLWorkbook();
            // The returned worksheet receives every cell written below.
            IXLWorksheet worksheet = workbook.Worksheets.Add(StringCache.abe(-388424990));
            // Columns 1 to 27 of row 1 hold the header labels, and each matches the data column of
            // the same number in the loop. ClosedXML rows and columns are 1-based.
            worksheet.Cell(1, 1).SetValue(StringCache.abe(-388425206));
            worksheet.Cell(1, 2).SetValue(StringCache.abe(-388425215));
            worksheet.Cell(1, 3).SetValue(StringCache.abe(-388425196));
            worksheet.Cell(1, 4).SetValue(StringCache.abe(-388425171));
            worksheet.Cell(1, 5).SetValue(StringCache.abe(-388425157));
            worksheet.Cell(1, 6).SetValue(StringCache.abe(-388425141));
            worksheet.Cell(1, 7).SetValue(StringCache.abe(-388425151));
            worksheet.Cell(1, 8).SetValue(StringCache.abe(-388425131));
            worksheet.Cell(1, 9).SetValue(StringCache.abe(-388425115));
            worksheet.Cell(1, 10).SetValue(StringCache.abe(-388422257));
            worksheet.Cell(1, 11).SetValue(StringCache.abe(-388422255));
            worksheet.Cell(1, 12).SetValue(StringCache.abe(-388422239));
            worksheet.Cell(1, 13).SetValue(StringCache.abe(-388422223));
            worksheet.Cell(1, 14).SetValue(StringCache.abe(-388422204));
            worksheet.Cell(1, 15).SetValue(StringCache.abe(-388422168));
            worksheet.Cell(1, 16).SetValue(StringCache.abe(-388422148));
            worksheet.Cell(1, 17).SetValue(StringCache.abe(-388422395));
            worksheet.Cell(1, 18).SetValue(StringCache.abe(-388422365));
            worksheet.Cell(1, 19).SetValue(StringCache.abe(-388422350));
            worksheet.Cell(1, 20).SetValue(StringCache.abe(-388422332));
            worksheet.Cell(1, 21).SetValue(StringCache.abe(-388422297));
            worksheet.Cell(1, 22).SetValue(StringCache.abe(-388422528));
            worksheet.Cell(1, 23).SetValue(StringCache.abe(-388422483));
            worksheet.Cell(1, 24).SetValue(StringCache.abe(-388422453));
            worksheet.Cell(1, 25).SetValue(StringCache.abe(-388422419));
            worksheet.Cell(1, 26).SetValue(StringCache.abe(-388422650));
            worksheet.Cell(1, 27).SetValue(StringCache.abe(-388422620));
            // Freezing row 1 keeps the labels visible while scrolling through many result rows.
            worksheet.SheetView.FreezeRows(1);
            // With an empty array the loop writes nothing, and the saved file holds only the
            // header row.
            for (int resultIndex = 0; resultIndex < results.Length; resultIndex++)
            {
                Result result = results[resultIndex];
                // The data row is offset by 2 because rows start at 1 and row 1 holds the headers.
                // For example, the first result (index 0) lands in row 2.
                worksheet.Cell(resultIndex + 2, 1).SetValue(result.runDate);
                worksheet.Cell(resultIndex + 2, 2).SetValue(result.systemInfo.platform.ToString());
                worksheet.Cell(resultIndex + 2, 3).SetValue(result.systemInfo.partStrings.cpu);
                worksheet.Cell(resultIndex + 2, 4).SetValue(result.systemInfo.partStrings.gpu);
                worksheet.Cell(resultIndex + 2, 5).SetValue(result.systemInfo.memorySize);
                worksheet.Cell(resultIndex + 2, 6).SetValue(result.systemInfo.os);
                worksheet.Cell(resultIndex + 2, 7).SetValue(result.systemInfo.cpuClock);
                worksheet.Cell(resultIndex + 2, 8).SetValue(result.systemInfo.cpuProcessorCount);
                worksheet.Cell(resultIndex + 2, 9).SetValue(result.systemInfo.partStrings.storage);
                worksheet.Cell(resultIndex + 2, 10).SetValue(result.groupResultData.score);
                worksheet.Cell(resultIndex + 2, 11).SetValue(result.groupResultData.cpuScore);
                worksheet.Cell(resultIndex + 2, 12).SetValue(result.groupResultData.gpuScore);
                worksheet.Cell(resultIndex + 2, 13).SetValue(result.groupResultData.memoryScore);
                worksheet.Cell(resultIndex + 2, 14).SetValue(result.groupResultData.storageScore);
                // Uses the same scaling and rounding as the CSV CPU column, so 12,345,678,901 is
                // again written as 1235.
                worksheet.Cell(resultIndex + 2, 15).SetValue(Math.Round(ResultHelper.getResult(result, StringCache.abe(-388431704)) / 10000000.0, 0));
                worksheet.Cell(resultIndex + 2, 16).SetValue(ResultHelper.getResult(result, StringCache.abe(-388431501)));
                worksheet.Cell(resultIndex + 2, 17).SetValue(ResultHelper.getResult(result, StringCache.abe(-388431705)));
                // The graphics value is derived before it is written, matching the CSV column
                // built from the same key.
                double gpuGraphics = ResultHelper.getGraphicsValue(ResultHelper.getResult(result, StringCache.abe(-388431812)));
                worksheet.Cell(resultIndex + 2, 18).SetValue(gpuGraphics);
                worksheet.Cell(resultIndex + 2, 19).SetValue(ResultHelper.getResult(result, StringCache.abe(-388431855)));
                worksheet.Cell(resultIndex + 2, 20).SetValue(ResultHelper.getResult(result, StringCache.abe(-388424836)));
                worksheet.Cell(resultIndex + 2, 21).SetValue(ResultHelper.getResult(result, StringCache.abe(-388425085)));
                worksheet.Cell(resultIndex + 2, 22).SetValue(ResultHelper.getResult(result, StringCache.abe(-388428523)));
                worksheet.Cell(resultIndex + 2, 23).SetValue(ResultHelper.getResult(result, StringCache.abe(-388428508)));
                worksheet.Cell(resultIndex + 2, 24).SetValue(ResultHelper.getResult(result, StringCache.abe(-388425072)));
                worksheet.Cell(resultIndex + 2, 25).SetValue(ResultHelper.getResult(result, StringCache.abe(-388425030)));
                worksheet.Cell(resultIndex + 2, 26).SetValue(ResultHelper.getResult(result, StringCache.abe(-388425009)));
                worksheet.Cell(resultIndex + 2, 27).SetValue(ResultHelper.getResult(result, StringCache.abe(-388424995)));
            }
            // Saves to the given path. The file format follows from ClosedXML and the path.
            workbook.SaveAs(path);
        }
    }
}
