using Databrowse.API.EFCoreCommon.Configuration.Base;
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
using DatabrowserAPI.AC.Serialization;
using ItemContainers.Domain.Entities.ItemContainers;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace ItemContainers.Infrastructure.Configurations;

/// <summary>
/// Sets the table name and stores the view template as JSON text; everything else comes from
/// BaseConfig and EF conventions.
/// </summary>
public class ItemViewSnapshotConfig : BaseConfig<ItemViewSnapshotConfig, ItemViewSnapshot>
{
	public override string TableName => "ItemViewSnapshots";

	public override void ConfigureMore(EntityTypeBuilder<ItemViewSnapshot> entity)
	{
		entity.Property(e => e.ViewTemplateDto).HasConversion(
			v => DataBrowserJsonSerializer.SerializeObject(v, false),
			v => DataBrowserJsonSerializer.DeserializeObject<ViewTemplateDto>(v, false));
	}
}
