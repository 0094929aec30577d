namespace JalbeBex
{
    /// <summary>
    /// A state the StateMachine switches: only the active one is shown.
    /// </summary>
    public interface IState
    {
        void SetActive(bool value);
    }
}
