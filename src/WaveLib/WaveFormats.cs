/*
 * Lists sample encodings as integer codes: Pcm 1, Float 3.
 */
namespace WaveLib
{
	public enum WaveFormats
	{
		Pcm=1,
		Float=3
	}
}
