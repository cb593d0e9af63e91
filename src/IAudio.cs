/*
 * Platform contract with one method that plays an audio file named by string.
 */
namespace CalraNex
{
    public interface IAudio
    {
        void PlayAudioFile(string fileName);
    }
}
