/*
 * Supplies the base URL that the content loaders put in front of every request. When the
 * CONTENT_SERVER environment variable is set it is used as is; otherwise the test or production
 * constant is returned, depending on isTest, which lives on a lazily created singleton.
 */
namespace Bank
{
    public class PathServer
    {
        protected static PathServer _instance;
        protected static PathServer getInstance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PathServer();
                }

                return _instance;
            }
        }

        protected const string API_TEST = "https://test-server.example";
        protected const string API_DOMAIN = "http://content-server.example:3370";

        /// <summary>
        /// Starts as true, so the test address is the fallback by default.
        /// </summary>
        protected bool isTest = true;
        public static string GetPath
        {
            get
            {
                if (getInstance.isTest)
                {
                    // The constant is used only when GetEnvironmentVariable returns null, that is
                    // when the variable is not set.
                    return System.Environment.GetEnvironmentVariable("CONTENT_SERVER") ?? API_TEST;
                }
                else
                {
                    return System.Environment.GetEnvironmentVariable("CONTENT_SERVER") ?? API_DOMAIN;
                }
            }
        }

        public static bool IsTest
        {
            get
            {
                return getInstance.isTest;
            }
        }
    }
}
