/*
 * Read-only contract for a float cone angle and an int count of additional hits.
 */
using Svelto.ES.Legacy;
internal interface IShotgunSpread
{
    float coneAngle { get; }
    
    int additionalHits { get; }
}
