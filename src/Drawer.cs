/*
 * Gives out one shared WFDrawer as DrawIF, creating it on first access; the private constructor
 * stops Drawer from being instantiated.
 */
namespace MelviRix.Platform
{
    public class Drawer
    {
        private static DrawIF drawerObj = null;
        private  Drawer() 
        {
        }

        public static DrawIF DrawIF
        {
            get
            {
                if( drawerObj == null )
                {
                    drawerObj = new WFDrawer();
                }

                return drawerObj;
            }
        }		
    }
}
