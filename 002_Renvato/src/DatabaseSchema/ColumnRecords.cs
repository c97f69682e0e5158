// The column records of the migrations' CreateTable calls (F# anonymous records in the source):
// each slot holds one column builder, and the slot a key lambda selects carries the key's name.

/// <summary>Three columns (Initial); the first is the key.</summary>
[System.Serializable]
public sealed class BuilderTuple<T1, T2, T3>
{
  public BuilderTuple(T1 email, T2 item2, T3 item3)
  {
    this.email = email;
    Item2 = item2;
    Item3 = item3;
  }

  public T1 email { get; }
  public T2 Item2 { get; }
  public T3 Item3 { get; }
}

/// <summary>Eight columns (Result); the third is the key.</summary>
[System.Serializable]
public sealed class OperationBuilderTuple<T1, T2, T3, T4, T5, T6, T7, T8>
{
  public OperationBuilderTuple(T1 item1, T2 item2, T3 id, T4 item4, T5 item5, T6 item6, T7 item7, T8 item8)
  {
    Item1 = item1;
    Item2 = item2;
    this.id = id;
    Item4 = item4;
    Item5 = item5;
    Item6 = item6;
    Item7 = item7;
    Item8 = item8;
  }

  public T1 Item1 { get; }
  public T2 Item2 { get; }
  public T3 id { get; }
  public T4 Item4 { get; }
  public T5 Item5 { get; }
  public T6 Item6 { get; }
  public T7 Item7 { get; }
  public T8 Item8 { get; }
}

/// <summary>Nine columns (AddSensorLog); the sixth is the key.</summary>
[System.Serializable]
public sealed class OperationBuilderTuple<T1, T2, T3, T4, T5, T6, T7, T8, T9>
{
  public OperationBuilderTuple(T1 item1, T2 item2, T3 item3, T4 item4, T5 item5, T6 date, T7 item7, T8 item8, T9 item9)
  {
    Item1 = item1;
    Item2 = item2;
    Item3 = item3;
    Item4 = item4;
    Item5 = item5;
    this.date = date;
    Item7 = item7;
    Item8 = item8;
    Item9 = item9;
  }

  public T1 Item1 { get; }
  public T2 Item2 { get; }
  public T3 Item3 { get; }
  public T4 Item4 { get; }
  public T5 Item5 { get; }
  public T6 date { get; }
  public T7 Item7 { get; }
  public T8 Item8 { get; }
  public T9 Item9 { get; }
}

/// <summary>One column (AddStore), the key.</summary>
[System.Serializable]
public sealed class OperationResult<T>
{
  public OperationResult(T iid)
  {
    this.iid = iid;
  }

  public T iid { get; }
}
