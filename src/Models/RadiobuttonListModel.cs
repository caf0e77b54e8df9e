/*
 * Holds an integer id and label; StatusBarButton renders one button per entry.
 */
namespace WebComponents.Models
{
    public class RadiobuttonListModel
    {
        public int ValueId { get; set; }
        public string DisplayText { get; set; }
    }
}
