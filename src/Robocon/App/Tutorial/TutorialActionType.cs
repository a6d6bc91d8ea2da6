namespace BridaFen.Robocon.App.Tutorial
{
    /// <summary>
    /// What a tutorial action (TutorialAction.Type) shows; its Param says which. The numbers are
    /// stored in master data, so they must not change.
    /// </summary>
    public enum TutorialActionType
    {
        None = 0,
        /// <summary>The dialogue cut-in whose id is Param.</summary>
        DialogueCutIn = 1,
        /// <summary>The arrow pointer on the button at the hierarchy path Param.</summary>
        ArrowPointer = 2,
        /// <summary>The popup named Param, without data.</summary>
        Popup = 3
    }
}
