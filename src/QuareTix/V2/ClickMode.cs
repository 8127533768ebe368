namespace QuareTix.V2
{
    /// <summary>
    /// How a button runs its callback: once per click, every tick while held, or waiting for a
    /// press to repeat.
    /// </summary>
    public enum ClickMode
    {
        Invoke,

        InvokeRepeating,

        Repeat
    }
}
