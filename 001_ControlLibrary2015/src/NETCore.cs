using System;

namespace ControlLibrary2015
{
    public static class NETCore
    {
        /// <summary>
        /// Writes a progress message to the console.
        /// </summary>
        public static void PrintMessage(string message)
        {
            Console.WriteLine(message);
        }
    }
}
