/*
 * Contract exposing one read-write flag that tells whether audio is playing.
 */
using Svelto.ECS.Legacy;
internal interface IAudioPlayback
{
    bool audioPlaying { get; set; }  
}
