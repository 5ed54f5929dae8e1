/*
 * Serializable enum of seven paper states; PAPER_n holds value n minus one.
 */
using System;

[System.Serializable]
public enum PaperState
{
    PAPER_1 = 0,
    PAPER_2 = 1,
    PAPER_3 = 2,
    PAPER_4 = 3,
    PAPER_5 = 4,
    PAPER_6 = 5,
    PAPER_7 = 6,
}
