namespace NorneTro
{
    /// <summary>
    /// The audio monitor of scope 0. Its setting bar sets AudioMode (0 mute, 1 raw, 2 window 1,
    /// 3 window 2) and Audivolume.
    /// </summary>
    public class Audio
    {
        public static int AudioMode = 0;
        public static int Audivolume = 1;
    }
}
