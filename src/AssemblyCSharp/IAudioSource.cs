/*
 * Declares an internal contract whose implementers expose a readable and writable string
 * playingAudio property.
 */
using System;

internal interface IAudioSource
{
    String playingAudio { get; set; }
}
