using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using PatternGenerator.PatternFileManager;

namespace PatternGenerator.PatternGeneratorEditor
{
    /// <summary>
    /// Base of every editor shown on a tab. It keeps the project's file manager and the shared
    /// event aggregator for its subclasses. The edit commands do nothing and every Can... method
    /// returns false until a subclass overrides them.
    /// </summary>
    public class CommandHandlerControl : UserControl, IPatternGeneratorCommandHandler
    {
        protected PatternFileManager.PatternFileManager patternFileManager = null;
        protected ControlsEventAggregator eventAggregator = null;

        public CommandHandlerControl()
        {
        }

        public virtual void SetPatternFileManager(PatternFileManager.PatternFileManager patternFileManager)
        {
            this.patternFileManager = patternFileManager;
        }

        public virtual void SetEventAggregator(ControlsEventAggregator eventAggregator)
        {
            this.eventAggregator = eventAggregator;
        }

        public virtual void SetGUIStrings(ResourceManager resourceManager, CultureInfo culture)
        {
        }

        /// <summary>
        /// PermissionValid is false while a security-checked project is locked; editors then keep
        /// their protected fields read-only.
        /// </summary>
        public virtual void ValidateSecurityCheck(bool PermissionValid)
        {
        }

        #region IPatternGeneratorCommandHandler Members
        public virtual void Clear()
        {
        }

        public virtual void UpdateData(bool bSave)
        {
        }

        public virtual void OnCommandUndo()
        {
        }
        public virtual void OnCommandRedo()
        {
        }
        public virtual void OnCommandCut()
        {
        }
        public virtual void OnCommandCopy()
        {
        }
        public virtual void OnCommandPaste()
        {
        }
        public virtual void OnCommandDelete()
        {
        }
        public virtual void OnCommandSelectAll()
        {
        }
        public virtual bool CanUndo()
        {
            return false;
        }
        public virtual bool CanRedo()
        {
            return false;
        }
        public virtual bool CanCut()
        {
            return false;
        }
        public virtual bool CanCopy()
        {
            return false;
        }
        public virtual bool CanPaste()
        {
            return false;
        }
        public virtual bool CanDelete()
        {
            return false;
        }
        public virtual bool CanSelectAll()
        {
            return false;
        }
        #endregion
    }
}
