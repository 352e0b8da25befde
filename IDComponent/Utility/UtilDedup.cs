namespace IDComponent.Utility
{
    /// <summary>
    /// Whether the account backs up to a dedup server: not, unless a host sets IsDedupServer.
    /// </summary>
    public class UtilDedup
    {
        public static UtilDedup Instance { get; } = new UtilDedup();

        public bool IsDedupServer { get; set; }

        public bool IsDedupServerUser(string userName)
        {
            return IsDedupServer;
        }
    }
}
