/*
 * Lists the kinds of cheat rule: fixed, range and black.
 */
using System;

namespace Obremex.LuckyDraw
{
    public enum CheatType:int
    {
        Fix,
        Range,
        Black
    }
}
