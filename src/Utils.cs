using System;
using System.IO;

namespace ConfigPritetro
{
    public static class Utils
    {
        // The program is launched beside the application to configure, so its files sit in the
        // folder that holds this program.
        public static string GetTerrainDataPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "terrainData.txt");
        }

        public static string GetConfigPath()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json");
        }
    }
}
