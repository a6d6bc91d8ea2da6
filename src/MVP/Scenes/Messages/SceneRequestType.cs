namespace BridaFen.MVP.Scenes.Messages
{
    /// <summary>
    /// Push covers the current scene; PushAndStay pushes a scene that is never popped;
    /// PushAndClearStack pushes and clears the rest of the stack; Pop and PopUntil go back.
    /// </summary>
    public enum SceneRequestType
    {
        Push,
        PushAndStay,
        PushAndClearStack,
        Pop,
        PopUntil
    }
}
