namespace CYTEBEX.ValnoRio
{
    /// <summary>
    /// The animal a piece of laundry in the river belongs to.
    /// </summary>
    public enum LaundryType
    {
        Hare,
        Squirrel,
        Hedgehog
    }
}
