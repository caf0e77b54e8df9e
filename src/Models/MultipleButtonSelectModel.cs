/*
 * Pairs an integer value with the text shown on one selector button.
 */
namespace WebComponents.Models
{
    public class MultipleButtonSelectModel
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }
}
