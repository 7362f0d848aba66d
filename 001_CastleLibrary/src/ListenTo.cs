/*
 * Contract for reporting correctness; TestChubeSwitch answers it by checking its hit order.
 */
using UnityEngine;

public interface ListenTo 
{
    bool Correct();
}
