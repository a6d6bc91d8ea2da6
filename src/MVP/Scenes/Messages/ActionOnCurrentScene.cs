namespace BridaFen.MVP.Scenes.Messages
{
    /// <summary>
    /// What a push does to the scene it covers, or to every scene in the stack (the *All forms).
    /// </summary>
    public enum ActionOnCurrentScene
    {
        Destroy,
        Disable,
        DestroyAll,
        ForceDestroyAll,
        DisableAll
    }
}
