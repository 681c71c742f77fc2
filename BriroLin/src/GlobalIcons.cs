/*
 * Fetches the window icon from Resources.FloodlightIcon on first request, then returns the cached
 * icon afterwards.
 */
namespace BriroLin
{
    class GlobalIcons
    {
        static object syncObj = new object();

        static System.Drawing.Icon windowIcon = null;
        public static System.Drawing.Icon WindowIcon
        {
            get
            {
                // The lock keeps concurrent first callers from each fetching and storing the icon.
                lock (syncObj)
                {
                    if (windowIcon == null)
                    {
                        windowIcon = Resources.FloodlightIcon;
                    }
                    return windowIcon;
                }
            }
        }
    }
}
