namespace EaInfoportT3.LanguageString.Resources
{
    /// <summary>
    /// Keys of the messages the package permission screens show after a change (passed as the
    /// "message" route value).
    /// </summary>
    public static class UserMessages
    {
        public const string SelectedRequired = nameof(SelectedRequired);
        public const string SuccessAdd = nameof(SuccessAdd);
    }
}
