/*
 * Holds report metadata as process-wide static state: fixed info, version and author strings plus
 * a building name, location and date that any caller can set and read back.
 */
using System;

using Rhino;
using Rhino.Geometry;
namespace RhinoCircular.Classes
{
    public static class GlobalParams
    {
        public const string info = "Material and Building Circularity Report";
        public const string version = "RhinoCircular V4.0";
        public const string author = "Sample Design Group";
        private static string buildingName = "Null";
        private static string buildingLocation = "Unknown";
        /// <summary>
        /// Defaults to today's short date in the current culture, fixed when the class is first
        /// used.
        /// </summary>
        private static string date = DateTime.Today.ToString("d");

        public static void SetBuildingName(string name)
        {
            // An empty name becomes "Null"; a null name is stored as null.
            buildingName = name == "" ? "Null" : name;
        }

        public static void SetbuildingLocation(string location)
        {
            buildingLocation = location;
        }

        public static void SetDate (string d)
        {
            date = d;
        }

        public static string GetBuildingName()
        {
            return buildingName;
        }

        public static string GetBuildingLocation()
        {
            return buildingLocation;
        }

        public static string GetDate()
        {
            return date;
        }
    }
}
