/*
 * Reads hardware sensor readings, stores them as SensorLog rows in a SQLite table through Entity
 * Framework Core, and reads them back over a time window. SensorCommand.log takes one reading and
 * saves it as a row; SensorLogData.since runs a raw SQL query with a cutoff date and a resolution
 * text and wraps the rows, or a fixed error text, in an F# Result. SensorTask samples readings in
 * a loop on the thread pool until its cancellation source fires, then turns them into labelled
 * series. SensorCommand.values uses the same labels and order as those series, so one reading and
 * a recorded series line up.
 */
using System;
using System.Collections;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharpLu.Json;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using QueryResultArray = Microsoft.FSharp.Core.FSharpResult<Renvato.SensorLog[], string>;


namespace Renvato
{
  using SensorData = TestTypes.SensorData;

  /// <summary>
  /// One stored reading, keyed by its timestamp. Records sort by date first and then by their other
  /// fields, so an array of them sorts chronologically. The battery capacities reach the
  /// constructor without a cast in SensorCommand.log, while the other readings are truncated from
  /// double.
  /// </summary>
  [Serializable]
  [CLIMutable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SensorLog : IEquatable<SensorLog>, IStructuralEquatable, IComparable<SensorLog>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Backing fields for the nine properties below; the constructor and setters write them, and
    /// CompareTo reads logDate directly instead of going through the property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal DateTime logDate;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int cpuTempValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int cpuPowerValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int cpuUsageValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int gpuTempValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int gpuPowerValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int gpuUsageValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int batteryDesignValue;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal int batteryFullValue;

    /// <summary>
    /// The Key attribute makes the timestamp the table's primary key, so two rows saved with the
    /// same DateTime value cannot both be stored.
    /// </summary>
    [KeyAttribute]
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public DateTime date
    {
      [DebuggerNonUserCode]
      get
      {
        return this.logDate;
      }

      [DebuggerNonUserCode]
      set
      {
        this.logDate = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int cpuTemp
    {
      [DebuggerNonUserCode]
      get
      {
        return this.cpuTempValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.cpuTempValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int cpuPower
    {
      [DebuggerNonUserCode]
      get
      {
        return this.cpuPowerValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.cpuPowerValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public int cpuUsage
    {
      [DebuggerNonUserCode]
      get
      {
        return this.cpuUsageValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.cpuUsageValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int gpuTemp
    {
      [DebuggerNonUserCode]
      get
      {
        return this.gpuTempValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.gpuTempValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public int gpuPower
    {
      [DebuggerNonUserCode]
      get
      {
        return this.gpuPowerValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.gpuPowerValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public int gpuUsage
    {
      [DebuggerNonUserCode]
      get
      {
        return this.gpuUsageValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.gpuUsageValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public int batteryDesignCapacity
    {
      [DebuggerNonUserCode]
      get
      {
        return this.batteryDesignValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.batteryDesignValue = value;
      }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public int batteryFullCapacity
    {
      [DebuggerNonUserCode]
      get
      {
        return this.batteryFullValue;
      }

      [DebuggerNonUserCode]
      set
      {
        this.batteryFullValue = value;
      }
    }

    public override string ToString()
    {
      // Formats the whole record through an F# printf-style format held as a cached string,
      // applied to this instance.
      return PrintFormatToString<FSharpFunc<SensorLog, string>>(new PrintfFormat<FSharpFunc<SensorLog, string>, Unit, string, string, SensorLog>(StringCache.abe(-388430450))).Invoke(this);
    }

    /// <summary>
    /// Orders by logDate first and consults the remaining fields only on a tie. For example, a
    /// 10:00 record sorts before an 11:00 record whatever their readings are. A null argument sorts
    /// before any instance.
    /// </summary>
    public int CompareTo(SensorLog obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          // DateTime.Compare returns a negative, zero or positive value, and either non-zero value
          // is passed straight through as the result.
          var num = DateTime.Compare(this.logDate, obj.logDate);
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          return RecordComparison.CompareRemainingFields(this, obj, null);
        }

        return 1;
      }

      if (obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for any object that is not a SensorLog; a null argument
    /// casts fine and makes the result 1.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((SensorLog)obj);
    }

    /// <summary>
    /// The comparer argument is not consulted; the ordering is the same as in CompareTo(SensorLog),
    /// by date and then by the remaining fields.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      var obj2 = (SensorLog)obj;
      if (this != null)
      {
        if ((SensorLog)obj != null)
        {
          var num = DateTime.Compare(this.logDate, obj2.logDate);
          if (num < 0)
          {
            return num;
          }

          if (num > 0)
          {
            return num;
          }

          return RecordComparison.CompareRemainingFields(this, obj2, null);
        }

        return 1;
      }

      if ((SensorLog)obj != null)
      {
        return -1;
      }

      return 0;
    }

    /// <summary>
    /// The hash combines the fields through the given comparer; a null instance hashes to 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        return RecordComparison.HashFields(comp, this, null);
      }

      return 0;
    }

    public sealed override int GetHashCode()
    {
      // Uses F#'s generic equality comparer, so this overload and the IStructuralEquatable one
      // give the same hash for the same record.
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// A null argument is unequal to any instance; field comparison is left to SensorLogEquals.
    /// </summary>
    public bool Equals(SensorLog obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        if (obj != null)
        {
          return RecordComparison.SensorLogEquals(this, obj, null);
        }

        return false;
      }

      return !(obj != null);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
      // Anything that is not a SensorLog, null included, compares unequal instead of throwing.
      SensorLog sensorLog = obj as SensorLog;
      if (sensorLog != null)
      {
        return this.Equals(sensorLog, comp);
      }

      return false;
    }

    public bool Equals(SensorLog obj)
    {
      if (this != null)
      {
        return RecordComparison.SensorLogEquals(this, obj, null);
      }

      return !(obj != null);
    }

    public sealed override bool Equals(object obj)
    {
      SensorLog sensorLog = obj as SensorLog;
      if (sensorLog != null)
      {
        return this.Equals(sensorLog);
      }

      return false;
    }

    /// <summary>
    /// Parameters follow the field order 0 to 8 declared on the properties: date, then three CPU
    /// readings, three GPU readings and the two battery capacities.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(SensorLog))]
    public SensorLog(DateTime date, int cpuTemp, int cpuPower, int cpuUsage, int gpuTemp, int gpuPower, int gpuUsage, int batteryDesignCapacity, int batteryFullCapacity)
    {
      this.logDate = date;
      this.cpuTempValue = cpuTemp;
      this.cpuPowerValue = cpuPower;
      this.cpuUsageValue = cpuUsage;
      this.gpuTempValue = gpuTemp;
      this.gpuPowerValue = gpuPower;
      this.gpuUsageValue = gpuUsage;
      this.batteryDesignValue = batteryDesignCapacity;
      this.batteryFullValue = batteryFullCapacity;
    }

    /// <summary>
    /// Leaves every field at its default, DateTime.MinValue and zeros, so the property setters must
    /// fill it in afterwards.
    /// </summary>
    public SensorLog()
    {
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  public static class SensorLogData
  {
    /// <summary>
    /// The four granularities the log query can group by; since turns each into a text parameter.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum LogResolution
    {
      Minute,
      Hour,
      Day,
      Week
    }

    /// <summary>
    /// Reads the logs for roughly the last days plus one days at the given resolution. Every
    /// failure, whether a database error or a bad query, becomes an Error carrying one fixed
    /// message, so callers see no exception.
    /// </summary>
    public static QueryResultArray since(int days, LogResolution resolution, RenvatoDbContext ctx)
    {
      QueryResultArray result;
      try
      {
        // Named text parameter for the resolution; its value is chosen by the switch below and set
        // after it.
        var resolutionParam = new SqliteParameter(StringCache.abe(-388420723), SqlDbType.NVarChar);
        string text;
        switch (resolution)
        {
          case LogResolution.Minute:
            text = StringCache.abe(-388420717);
            break;
          case LogResolution.Hour:
            text = StringCache.abe(-388420677);
            break;
          case LogResolution.Day:
            text = StringCache.abe(-388420669);
            break;
          case LogResolution.Week:
            text = StringCache.abe(-388420654);
            break;
          // An enum value outside the four named cases, such as (LogResolution)9, falls back to
          // the same text as Day.
          default:
            text = StringCache.abe(-388420669);
            break;
        }

        resolutionParam.Value = text;
        var dateParam = new SqliteParameter(StringCache.abe(-388420626), SqlDbType.DateTime);
        // The cutoff reaches one day further back than asked, in local time: with days = 7, it is
        // 8 days before now. A negative days moves the cutoff toward or past now.
        dateParam.Value = DateTime.Now.AddDays(-1 * ((double)days + 1));
        // Both parameters go into the raw SQL, and ToArray runs the query at once, so the rows are
        // fully read before the caller disposes the context.
        var sensorLog = (from log in ctx.sensorLog.FromSqlRaw(StringCache.abe(-388420615), dateParam, resolutionParam)
          select log).ToArray();
        if ((object)sensorLog == null)
        {
          result = QueryResultArray.NewError(StringCache.abe(-388421086));
        }
        else
        {
          result = QueryResultArray.NewOk(sensorLog);
        }
      }
      catch (Exception)
      {
        // The exception itself is dropped; only the fixed error text reaches the caller.
        result = QueryResultArray.NewError(StringCache.abe(-388421086));
      }

      return result;
    }

    /// <summary>
    /// The server's log route: the logs since the cutoff, read through a context of its own.
    /// </summary>
    public static QueryResultArray getLogs(LogResolution resolution, int days)
    {
      // The using block disposes the context once since returns; since the rows are already in an
      // array, the result stays usable afterwards.
      using (RenvatoDbContext ctx = new RenvatoDbContext())
      {
        return since(days, resolution, ctx);
      }
    }
  }



  [CompilationMapping(SourceConstructFlags.Module)]
  public static class SensorTask
  {
    /// <summary>
    /// Each selector below is a single shared instance that projects one field of a reading to
    /// double, so ListModule.Map can build one series a field.
    /// </summary>
    [Serializable]
    internal sealed class CpuFrequencySelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.CpuFrequencySelector Instance = new SensorTask.CpuFrequencySelector();

      [DebuggerNonUserCode]
      internal CpuFrequencySelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.cpuFrequency;
      }
    }

    [Serializable]
    internal sealed class CpuPowerSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.CpuPowerSelector Instance = new SensorTask.CpuPowerSelector();

      [DebuggerNonUserCode]
      internal CpuPowerSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.cpuPower;
      }
    }

    [Serializable]
    internal sealed class CpuTemperatureSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.CpuTemperatureSelector Instance = new SensorTask.CpuTemperatureSelector();

      [DebuggerNonUserCode]
      internal CpuTemperatureSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.cpuTemp;
      }
    }

    [Serializable]
    internal sealed class CpuUsageSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.CpuUsageSelector Instance = new SensorTask.CpuUsageSelector();

      [DebuggerNonUserCode]
      internal CpuUsageSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.cpuUsage;
      }
    }

    [Serializable]
    internal sealed class GpuPowerSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.GpuPowerSelector Instance = new SensorTask.GpuPowerSelector();

      [DebuggerNonUserCode]
      internal GpuPowerSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.gpuPower;
      }
    }

    [Serializable]
    internal sealed class GpuTemperatureSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.GpuTemperatureSelector Instance = new SensorTask.GpuTemperatureSelector();

      [DebuggerNonUserCode]
      internal GpuTemperatureSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.gpuTemp;
      }
    }

    [Serializable]
    internal sealed class GpuUsageSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.GpuUsageSelector Instance = new SensorTask.GpuUsageSelector();

      [DebuggerNonUserCode]
      internal GpuUsageSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        return x.gpuUsage;
      }
    }

    [Serializable]
    internal sealed class OnBatteryFlagSelector : FSharpFunc<InfoTypes.Sensors, double>
    {
      internal static readonly SensorTask.OnBatteryFlagSelector Instance = new SensorTask.OnBatteryFlagSelector();

      [DebuggerNonUserCode]
      internal OnBatteryFlagSelector()
      {
      }

      public override double Invoke(InfoTypes.Sensors x)
      {
        // The on-battery flag becomes a numeric series: 1.0 while on battery, 0.0 otherwise.
        bool onBattery = x.isOnBattery;
        if (onBattery)
        {
          return 1.0;
        }

        return 0.0;
      }
    }

    /// <summary>
    /// The body of the recording async. The whole polling loop runs inside Invoke, on whatever
    /// thread starts the async, and the list is handed back only after the loop ends.
    /// </summary>
    [Serializable]
    internal sealed class SensorPollingDelay : FSharpFunc<Unit, FSharpAsync<FSharpList<InfoTypes.Sensors>>>
    {
      public CancellationToken cancellationToken;

      [DebuggerNonUserCode]
      internal SensorPollingDelay(CancellationToken cancellationToken)
      {
        this.cancellationToken = cancellationToken;
      }

      public override FSharpAsync<FSharpList<InfoTypes.Sensors>> Invoke(Unit unitVar)
      {
        ListCollector<InfoTypes.Sensors> collector = default;
        FSharpList<InfoTypes.Sensors> collected;
        // When the sensor service is unavailable, the result is an empty list at once, with no
        // wait for cancellation.
        if (Renvato.Sensors.Service.isAvailable())
        {
          // Cancellation is checked only before each read, so a cancel issued during a sleep still
          // lets that reading be added before the loop stops.
          while (!cancellationToken.IsCancellationRequested)
          {
            InfoTypes.Sensors info = Renvato.Sensors.Service.getSensors();
            // Blocks the thread for 500 ms between readings, which makes the sample interval about
            // 500 ms plus the time getSensors takes.
            FSharpAsync.RunSynchronously<Unit>(FSharpAsync.Sleep(500), null, null);
            collector.Add(info);
          }

          collected = collector.Close();
        }
        else
        {
          collected = FSharpList<InfoTypes.Sensors>.Empty;
        }

        // Wraps the finished list in an async that completes successfully with it.
        return AsyncPrimitives.MakeAsync<FSharpList<InfoTypes.Sensors>>(new SensorListResult(collected));
      }
    }

    [Serializable]
    internal sealed class SensorListResult : FSharpFunc<AsyncActivation<FSharpList<InfoTypes.Sensors>>, AsyncReturn>
    {
      /// <summary>
      /// The readings to hand to the continuation; they are already complete when this object is
      /// built.
      /// </summary>
      public FSharpList<InfoTypes.Sensors> Sensors;

      [DebuggerNonUserCode]
      internal SensorListResult(FSharpList<InfoTypes.Sensors> sensors)
      {
        this.Sensors = sensors;
      }

      public override AsyncReturn Invoke(AsyncActivation<FSharpList<InfoTypes.Sensors>> ctxt)
      {
        // Completes the async with the stored list; nothing else runs here.
        return AsyncActivation<FSharpList<InfoTypes.Sensors>>.Success(ctxt, Sensors);
      }
    }

    /// <summary>
    /// Delay defers the work, so nothing is read until the async is started, and each start runs a
    /// fresh loop with its own list.
    /// </summary>
    public static FSharpAsync<FSharpList<InfoTypes.Sensors>> runSensorRecord(CancellationToken cancellationToken)
    {
      return DefaultAsyncBuilder.Delay<FSharpList<InfoTypes.Sensors>>(new SensorPollingDelay(cancellationToken));
    }

    /// <summary>
    /// Starts recording readings on the thread pool. The task ends with the readings once the
    /// source is cancelled.
    /// </summary>
    public static Tuple<Task<FSharpList<InfoTypes.Sensors>>, CancellationTokenSource> start()
    {
      CancellationTokenSource cts = new CancellationTokenSource();
      // StartAsTask runs the async on the thread pool, so the blocking loop holds a pool thread
      // until it is cancelled.
      Task<FSharpList<InfoTypes.Sensors>> task = FSharpAsync.StartAsTask<FSharpList<InfoTypes.Sensors>>(runSensorRecord(cts.Token), null, null);
      return new Tuple<Task<FSharpList<InfoTypes.Sensors>>, CancellationTokenSource>(task, cts);
    }

    /// <summary>
    /// Cancels the recording, waits for its last reading and turns the readings into series.
    /// </summary>
    public static FSharpList<SensorData> stop(Task<FSharpList<InfoTypes.Sensors>> task, CancellationTokenSource cts)
    {
      // The cancel must come first: the loop ends only on cancellation, so reading task.Result
      // beforehand would block for as long as the service is available. Afterwards Result waits up
      // to one more read plus 500 ms.
      cts.Cancel();
      return toSensorData(task.Result);
    }

    /// <summary>
    /// Splits a list of readings into eight labelled series, one for each selector, each in the
    /// original reading order.
    /// </summary>
    public static FSharpList<SensorData> toSensorData(FSharpList<InfoTypes.Sensors> sensorReplies)
    {
      FSharpList<double> cpuTemps = ListModule.Map<InfoTypes.Sensors, double>(CpuTemperatureSelector.Instance, sensorReplies);
      FSharpList<double> cpuPowers = ListModule.Map<InfoTypes.Sensors, double>(CpuPowerSelector.Instance, sensorReplies);
      FSharpList<double> cpuUsages = ListModule.Map<InfoTypes.Sensors, double>(CpuUsageSelector.Instance, sensorReplies);
      FSharpList<double> cpuFrequencies = ListModule.Map<InfoTypes.Sensors, double>(CpuFrequencySelector.Instance, sensorReplies);
      FSharpList<double> gpuTemps = ListModule.Map<InfoTypes.Sensors, double>(GpuTemperatureSelector.Instance, sensorReplies);
      FSharpList<double> gpuPowers = ListModule.Map<InfoTypes.Sensors, double>(GpuPowerSelector.Instance, sensorReplies);
      FSharpList<double> gpuUsages = ListModule.Map<InfoTypes.Sensors, double>(GpuUsageSelector.Instance, sensorReplies);
      FSharpList<double> charging = ListModule.Map<InfoTypes.Sensors, double>(OnBatteryFlagSelector.Instance, sensorReplies);
      // The series order is CPU temperature, power, usage and frequency, then GPU temperature,
      // power and usage, then the battery flag, using the same labels as SensorCommand.values.
      FSharpList<Tuple<FSharpList<double>, string>> series = FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(cpuTemps, StringCache.abe(-388430636)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(cpuPowers, StringCache.abe(-388430651)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(cpuUsages, StringCache.abe(-388430618)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(cpuFrequencies, StringCache.abe(-388421065)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(gpuTemps, StringCache.abe(-388430848)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(gpuPowers, StringCache.abe(-388430607)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(gpuUsages, StringCache.abe(-388430830)), FSharpList<Tuple<FSharpList<double>, string>>.Cons(new Tuple<FSharpList<double>, string>(charging, StringCache.abe(-388421055)), FSharpList<Tuple<FSharpList<double>, string>>.Empty))))))));
      FSharpList<FSharpOption<SensorData>> options = ListModule.Map<Tuple<FSharpList<double>, string>, FSharpOption<SensorData>>(SensorDataBuilder.Instance, series);
      // All eight series come from the same list and so have the same length. The result is
      // therefore either empty, when there were no readings, or all eight series.
      return ListModule.Map<FSharpOption<SensorData>, SensorData>(OptionValueSelector.Instance, ListModule.Filter<FSharpOption<SensorData>>(HasValuePredicate.Instance, options));
    }

    /// <summary>
    /// Builds one SensorData from a series and its label, with 500.0 as the spacing that matches
    /// the polling sleep.
    /// </summary>
    [Serializable]
    internal sealed class SensorDataBuilder : FSharpFunc<Tuple<FSharpList<double>, string>, FSharpOption<SensorData>>
    {
      internal static readonly SensorTask.SensorDataBuilder Instance = new SensorTask.SensorDataBuilder();

      [DebuggerNonUserCode]
      internal SensorDataBuilder()
      {
      }

      public override FSharpOption<SensorData> Invoke(Tuple<FSharpList<double>, string> tupledArg)
      {
        FSharpList<double> data = tupledArg.Item1;
        string type = tupledArg.Item2;
        // TailOrNull is null only on the empty list, so just a series with no values becomes None;
        // a single reading is still kept.
        if (data.TailOrNull is null)
        {
          return null;
        }

        return FSharpOption<SensorData>.Some(new SensorData(data, 500.0, type));
      }
    }

    [Serializable]
    internal sealed class HasValuePredicate : FSharpFunc<FSharpOption<SensorData>, bool>
    {
      internal static readonly SensorTask.HasValuePredicate Instance = new SensorTask.HasValuePredicate();

      [DebuggerNonUserCode]
      internal HasValuePredicate()
      {
      }

      public override bool Invoke(FSharpOption<SensorData> x)
      {
        // An F# None is represented as null, so this keeps exactly the Some values.
        return !(x is null);
      }
    }

    [Serializable]
    internal sealed class OptionValueSelector : FSharpFunc<FSharpOption<SensorData>, SensorData>
    {
      internal static readonly SensorTask.OptionValueSelector Instance = new SensorTask.OptionValueSelector();

      [DebuggerNonUserCode]
      internal OptionValueSelector()
      {
      }

      public override SensorData Invoke(FSharpOption<SensorData> x)
      {
        // Only reached after HasValuePredicate has filtered, so Value is never read on None here.
        return x.Value;
      }
    }
  }

  /// <summary>
  /// The sensors command (one reading in the chosen form) and the hidden --logsensors that the
  /// schedule runs to store one reading.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class SensorCommand
  {
    /// <summary>
    /// The reading as (label, value) pairs, labelled and ordered as toSensorData labels its series.
    /// </summary>
    internal static Tuple<string, double>[] values(InfoTypes.Sensors x)
    {
      return new Tuple<string, double>[]
      {
        new Tuple<string, double>(StringCache.abe(-388430636), x.cpuTemp),
        new Tuple<string, double>(StringCache.abe(-388430651), x.cpuPower),
        new Tuple<string, double>(StringCache.abe(-388430618), x.cpuUsage),
        new Tuple<string, double>(StringCache.abe(-388421065), x.cpuFrequency),
        new Tuple<string, double>(StringCache.abe(-388430848), x.gpuTemp),
        new Tuple<string, double>(StringCache.abe(-388430607), x.gpuPower),
        new Tuple<string, double>(StringCache.abe(-388430830), x.gpuUsage),
        new Tuple<string, double>(StringCache.abe(-388421055), x.isOnBattery ? 1.0 : 0.0)
      };
    }

    /// <summary>
    /// Human text is one "label: value" line a reading; CSV is a header line (unless
    /// --sensor-no-headers) and one row; JSON is the record.
    /// </summary>
    public static string show(Argu.ParseResults<CommandTypes.SensorArgs> options)
    {
      // With no output option given, the text is human-readable and headers are on.
      CommandTypes.OutputType format = CommandTypes.OutputType.Human;
      bool noHeaders = false;
      // Options are read in order, so if the output format is given twice, the later one wins.
      foreach (CommandTypes.SensorArgs arg in options.GetAllResults(null))
      {
        if (arg is CommandTypes.SensorArgs.SensorOutput output)
        {
          format = output.format;
        }
        else if (arg.IsSensor_No_Headers)
        {
          noHeaders = true;
        }
      }

      // Exactly one reading is taken, whichever format is used.
      InfoTypes.Sensors x = Renvato.Sensors.Service.getSensors();
      if (format.IsJson)
      {
        // JSON serializes the reading record itself, not the label and value pairs used by the
        // other formats.
        return Compact.serialize<InfoTypes.Sensors>(x);
      }

      Tuple<string, double>[] readings = values(x);
      if (format.IsCsv)
      {
        // The invariant culture keeps the decimal point a dot, so a value of 3.5 prints as 3.5 on
        // any machine and cannot clash with the comma separator.
        string row = string.Join(",", readings.Select(r => r.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture)));
        // With headers, the first line is the eight labels joined by commas and the second is the
        // matching values in the same order.
        return noHeaders ? row : string.Join(",", readings.Select(r => r.Item1)) + Environment.NewLine + row;
      }

      // One line for each pair, for example a label, a colon, a space and then 45.5.
      return string.Join(Environment.NewLine, readings.Select(r => r.Item1 + ": " + r.Item2.ToString(System.Globalization.CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Stores one reading as a SensorLog row dated now (local time, as SensorLogData.since reads).
    /// </summary>
    public static string log()
    {
      // The reading is taken before the context opens, so a slow sensor read does not keep a
      // database connection open.
      InfoTypes.Sensors x = Renvato.Sensors.Service.getSensors();
      using (RenvatoDbContext ctx = new RenvatoDbContext())
      {
        // The double readings are truncated toward zero by the int casts, so 45.9 is stored as 45
        // and -0.5 as 0. The timestamp becomes the row key.
        ctx.sensorLog.Add(new SensorLog(DateTime.Now, (int)x.cpuTemp, (int)x.cpuPower, (int)x.cpuUsage, (int)x.gpuTemp, (int)x.gpuPower, (int)x.gpuUsage, x.batteryDesignCapacity, x.batteryFullCapacity));
        // The row is written only by SaveChanges; disposing the context without calling it would
        // discard the row.
        ctx.SaveChanges();
      }

      // Returns an empty string, so a successful log produces no text.
      return string.Empty;
    }
  }
}
