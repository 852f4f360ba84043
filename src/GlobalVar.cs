namespace ElementalWizard
{
    /// <summary>
    /// Values shared across the game.
    /// </summary>
    public static class GlobalVar
    {
        public static bool ReadyToSave;
    }
}
