using Databrowse.API.EFCoreCommon.Configuration.Base;
using ItemContainers.Domain.Entities.ItemContainers;

namespace ItemContainers.Infrastructure.Configurations;

/// <summary>
/// Only sets the table name; everything else comes from BaseConfig and EF conventions.
/// </summary>
public class ItemViewSnapshotConfig : BaseConfig<ItemViewSnapshotConfig, ItemViewSnapshot>
{
	public override string TableName => "ItemViewSnapshots";
}
