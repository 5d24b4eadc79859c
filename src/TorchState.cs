/// <summary>
/// Lists the three states a torch can be in: Idle, Decay and Refill.
/// </summary>
public enum TorchState
{
    Idle, Decay, Refill
}
