// Stand-in home for the base types of the program's StateMachines.cs (AwaiterBase<T>, IResumable,
// IAwaiter<T>, IRunnable, IUpdatable). Which package they came from could not be settled: Ply 0.3.1
// (served, checked by reflection) has none of them, and Giraffe and Hopac are not served to check.
// The program names them only as bases of its three unused state machines, so they carry no members.
public abstract class AwaiterBase<T>
{
}

public interface IResumable
{
}

public interface IAwaiter<T>
{
}

public interface IRunnable
{
}

public interface IUpdatable
{
}
