// Stand-in for the Unity engine: Time, Screen, Input and KeyCode, fed by EngineHost.
namespace UnityEngine
{
    /// <summary>Frame time, advanced by EngineHost.RunFrame.</summary>
    public static class Time
    {
        internal static float s_Time;
        internal static float s_DeltaTime;
        internal static float s_UnscaledTime;
        internal static int s_FrameCount;

        /// <summary>Seconds since the first frame, at the start of this frame.</summary>
        public static float time
        {
            get { return s_Time; }
        }

        public static float deltaTime
        {
            get { return s_DeltaTime; }
        }

        public static float unscaledTime
        {
            get { return s_UnscaledTime; }
        }
    }

    /// <summary>The screen; its size is set by EngineHost.SetScreenSize (1080x1920 by default).</summary>
    public static class Screen
    {
        internal static int s_Width = 1080;
        internal static int s_Height = 1920;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static bool fullScreen { get; set; } = true;
    }

    /// <summary>Keys pressed with EngineHost.PressKey are down during the next frame.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return EngineHost.GetKeyDown(key);
        }
    }

    public enum KeyCode
    {
        None = 0,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
    }
}
