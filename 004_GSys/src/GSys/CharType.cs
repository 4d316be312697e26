namespace GSys
{
    /// <summary>Character classes of the formula scanner (GSysString.CharType).</summary>
    public enum CharType { Identifier, Digit, Separator, Operator, Punctuation, Other, Alpha = Identifier, Number = Digit }
}
