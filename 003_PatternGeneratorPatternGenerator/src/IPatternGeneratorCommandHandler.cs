namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Edit commands that the main form passes to its active control, the project explorer or the
    /// editor area. The Can... methods decide which Edit menu items are enabled.
    /// </summary>
    public interface IPatternGeneratorCommandHandler
    {
        void Clear();
        void UpdateData(bool bSave);

        void OnCommandUndo();
        void OnCommandRedo();
        void OnCommandCut();
        void OnCommandCopy();
        void OnCommandPaste();
        void OnCommandDelete();
        void OnCommandSelectAll();

        bool CanUndo();
        bool CanRedo();
        bool CanCut();
        bool CanCopy();
        bool CanPaste();
        bool CanDelete();
        bool CanSelectAll();
    }
}
