namespace Gravity.GameEvent
{
    /// <summary>
    /// The game's events, raised and heard through EventManager by their type.
    /// </summary>
    public class OnGoalEvent
    {
    }

    public class OnCrashEvent
    {
    }

    public class OnChangeCarModelEvent
    {
    }

    /// <summary>
    /// skipFloor false resumes the run where it stopped; true restarts it on the next tile.
    /// </summary>
    public class OnResurgenceEvent
    {
        public bool skipFloor;
    }

    public class OnDieEvent
    {
    }

    public class OnInRiverEvent
    {
    }

    public class OnParkingEvent
    {
        public bool success;
    }

    public class OnAdTimeOut
    {
    }
}
