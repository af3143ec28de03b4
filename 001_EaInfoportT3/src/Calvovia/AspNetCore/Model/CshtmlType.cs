namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// How the TextEdit partial renders a field: a text input, or a select over the field's list.
    /// </summary>
    public enum CshtmlType
    {
        Text,
        SelectList
    }
}
