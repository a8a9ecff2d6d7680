/*
 * Declares an internal contract whose implementers expose a readable and writable float
 * robotHeight property.
 */
using Svelto.ES.Legacy;
internal interface IRobotHeight
{
    float robotHeight  { get; set; }  
}
