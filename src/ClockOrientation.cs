/*
 * Lists the clock layout choices: automatic, landscape or portrait.
 */
namespace FlipClock
{
    enum ClockOrientation
    {
        Automatic = 0,
        Landscape = 1,
        Portrait = 2,
    }
}
