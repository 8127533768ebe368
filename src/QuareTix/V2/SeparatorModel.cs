/*
 * A label-only widget model. Its ShouldBeSerialized override is an auto-property, so it reads
 * false until set.
 */
namespace QuareTix.V2
{
    public class SeparatorModel : WidgetModel
    {

        private string label;

        public override bool ShouldBeSerialized 
        { 
            get;
            set; 
        }

        public SeparatorModel(string label)
        {
            this.label = label;
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

    }
}
