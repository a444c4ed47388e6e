namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// A page of the pattern editor. UpdateData(true) writes the page's values to the pattern,
    /// UpdateData(false) reloads the page from it.
    /// </summary>
    public interface IPatternEditorComponent
    {
        void UpdateData(bool bSave);
    }
}
