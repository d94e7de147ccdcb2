namespace MIVEFEN.MoPub.Implementation
{
    /// <summary>
    /// stores info over a complete game session
    /// </summary>
    public static class SessionInfo
    {
        /// <summary>
        /// increment at each game start ;
        /// used to keep count of played games within one session
        /// </summary>
        public static int GameCounter;
    }
}
