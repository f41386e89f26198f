// A plain stand-in for the Unity engine, written for this project: the screen, sleep timeout and
// handheld device. It keeps state and shows nothing; a movie or a vibration is a line on standard output.
using System;

namespace UnityEngine
{
    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2,
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFit = 1
    }

    public static class Handheld
    {
        /// <summary>Writes "Handheld.PlayFullScreenMovie: path" to standard output; the movie is over at once.</summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            Console.WriteLine("Handheld.PlayFullScreenMovie: " + path);
            return true;
        }

        /// <summary>Writes "Handheld.Vibrate" to standard output.</summary>
        public static void Vibrate()
        {
            Console.WriteLine("Handheld.Vibrate");
        }
    }

    /// <summary>Unity 4's old name for the iOS side of Handheld.</summary>
    public static class iPhoneUtils
    {
        public static void Vibrate() { Handheld.Vibrate(); }
    }
}
