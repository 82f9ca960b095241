/*
 * Abstract menu entry of a config, ordered by Order and matched by MenuId, with an optional
 * translated label.
 */
using ItemContainers.Domain.Entities.ItemContainers;
using ItemContainers.Domain.Entities.TransatableItems;

namespace ItemContainers.Domain.Entities.Configuration;

public abstract class ConfigMenuBase
{
    protected ConfigMenuBase() { }
    public abstract int ConfigFk { get; }
    public string MenuId { get; set; }
    public int Order { get; set; }
    public int? LabelFK { get; protected set; }

    public virtual TransatableItem Label { get; protected set; }

    /// <summary>
    /// Always returns true. Null or empty input drops the label. With no current label, a new one
    /// is created. Otherwise the same label object has its values cleared and refilled.
    /// </summary>
    public bool SetLabelTranslation(Dictionary<string, string> translates)
    {
        if (translates is null || !translates.Any())
        {
            Label = null;
            return true;
        }


        if (Label is null)
        {
            Label = TransatableItem.CreateTransatableItem(translates);
            return true;
        }


        if (Label.TransatableItemValues is not null)
        {
            Label.ClearTransatableItemValue();
        }

        Label.AddTransatableItemValue(translates);
        return true;
    }


    public abstract ConfigBase Config { get; }
}
