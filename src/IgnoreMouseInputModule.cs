/*
 * Handles only update, move and submit events for the selected object, leaving out the pointer
 * processing that StandaloneInputModule would otherwise run.
 */
using UnityEngine.EventSystems;

class IgnoreMouseInputModule : StandaloneInputModule
{
    public override void Process()
    {
        bool usedEvent = SendUpdateEventToSelectedObject();

        if (eventSystem.sendNavigationEvents)
        {
            if (!usedEvent)
                usedEvent |= SendMoveEventToSelectedObject();

            if (!usedEvent)
                SendSubmitEventToSelectedObject();
        }
    }
}
