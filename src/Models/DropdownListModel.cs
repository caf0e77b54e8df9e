/*
 * Holds one option's integer id and display text for a select list.
 */
namespace WebComponents.Models
{
    public class DropdownListModel
    {
        public int ValueId { get; set; }
        public string DisplayText { get; set; }
    }
}
