/*
 * Abstract base that holds the PatternFileHelper shared by the pattern-file views. The helper is
 * set in the constructor or later through Initialize, which subclasses override to also release
 * and rebuild their items.
 */
using PatternGenerator.PatternFileManager;
using PatternGenerator.WinformExtensions;

namespace PatternGenerator.View2DItems
{
    public abstract class View2DContextPatternFileBase : View2DContext
    {
        protected PatternFileHelper patternFileHelper;

        protected View2DContextPatternFileBase()
        {
            this.patternFileHelper = null;
        }

        protected View2DContextPatternFileBase(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;
        }

        public virtual void Initialize(PatternFileHelper patternFileHelper)
        {
            this.patternFileHelper = patternFileHelper;
        }

        public override void Update()
        {
            base.Update();
        }
    }
}
