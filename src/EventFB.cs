/*
 * Forwards a named event to game_controller.current.LogEventString so that UI events can log by
 * name.
 */
using UnityEngine;

public class EventFB : MonoBehaviour
{

    public void LogEvent(string name)
    {
        game_controller.current.LogEventString(name);
    }

}
