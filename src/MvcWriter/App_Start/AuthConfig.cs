namespace MvcWriter
{
    public static class AuthConfig
    {
        // No external sign-in provider is registered.
        public static void RegisterAuth()
        {
        }
    }
}
