namespace LitJsonX
{
    /// <summary>
    /// Five states, and InArray is zero and the default.
    /// </summary>
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
