/*
 * Declares player control: start from an XML string or an ArrayList of file names, then play,
 * pause, skip and stop. Fades take a wait, a timer interval and an end volume, and VolumeAll can
 * only be set.
 */
using System.Collections;

namespace Drareno.Services
{
    public interface IMP3PlayerService
    {
        void Start(string xmlstr);
        void Start(ArrayList alFileNames);
        void Play(bool loop);
        void Pause();
        void Previous();
        void Next();
        void Stop();
        void Exit();
        void FadeIn(int wait, int timerInt, int endVol);
        void FadeOut(int wait, int timerInt, int endVol);
        void FadeOutAndStop();
        void StopAfterCurrentTrack();
        void VolumeUp();
        void VolumeDown();
        int VolumeAll { set; }
    }
}
