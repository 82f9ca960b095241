/*
 * Registers the AutoMapper maps that turn hub, node, view template and dashboard entities into
 * DTOs, plus maps from import DTOs into the same DTOs. Translatable entity fields become
 * dictionaries from language to value. Semicolon-joined strings become arrays, and JSON text
 * columns are parsed with DataBrowserJsonSerializer. Every rule is declared in the constructor, so
 * AutoMapper picks all of them up once this profile is added to a mapper configuration. Nearly
 * every lambda uses null-conditional access, so a missing link in a chain yields a null member
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using DataBrowser.Domain.Dtos;
using DataBrowser.Domain.Entities.DBoard;
using DataBrowser.Domain.Entities.Hubs;
using DataBrowser.Domain.Entities.Nodes;
using DataBrowser.Domain.Entities.ViewTemplates;
using Databrowser.API.INF.Domain.Models.Dto.ViewTemplate;
using DatabrowserAPI.AC.Serialization;
using DatabrowserAPI.INF.Domain.Models;
using static DataBrowser.Domain.Dtos.DashboardDto;

namespace DataBrowser.AC
{
    /// <summary>
    /// Has no state beyond the map definitions that the base Profile collects.
    /// </summary>
    public class MappingProfileConfiguration : Profile
    {
        /// <summary>
        /// Each CreateMap call only records a rule here; nothing is mapped until a mapper built
        /// from this profile is used.
        /// </summary>
        public MappingProfileConfiguration()
        {
            CreateMap<Hub, HubDto>()
                .ForMember(dest => dest.Title, opt =>
                {
                    // ToDictionary throws on two values with the same Language, so each
                    // translatable item must hold at most one value per language.
                    opt.MapFrom((src, _) => src?.Title?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.Description, opt =>
                {
                    opt.MapFrom((src, _) => src?.Description?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.Slogan, opt =>
                {
                    opt.MapFrom((src, _) => src?.Slogan?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.Disclaimer, opt =>
                {
                    opt.MapFrom((src, _) => src?.Disclaimer?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.SupportedLanguages, opt =>
                {
                    // StringSplitOptions.None keeps empty entries: "en;;it" gives ["en", "", "it"]
                    // and "en;" gives ["en", ""].
                    opt.MapFrom((src, _) => src?.SupportedLanguages?.Split(';', StringSplitOptions.None));
                });

            CreateMap<Node, NodeDto>()
                .ForMember(dest => dest.Extras, opt =>
                {
                    // Only src is null-checked, so Extras must be non-null whenever the node
                    // exists. Each extra is projected lazily into an ExtraDto.
                    opt.MapFrom((src, _) => src != null ? src.Extras.Select(i =>
                    {
                        ExtraDto extraDto = new()
                        {
                            Key = i.Key,
                            ValueType = i.ValueType,
                            Value = i.Value,
                            IsPublic = i.IsPublic,
                        };
                        // The element itself and its TransatableItem may be null; either case
                        // leaves Transaltes null instead of an empty dictionary.
                        extraDto.Transaltes = i?.TransatableItem?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value);
                        
                        return extraDto;
                    }) : null);
                })
                .ForMember(dest => dest.Title, opt =>
                {
                    opt.MapFrom((src, _) => src?.Title?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.Description, opt =>
                {
                    opt.MapFrom((src, _) => src?.Description?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.Slogan, opt =>
                {
                    opt.MapFrom((src, _) => src?.Slogan?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.DecimalSeparator, opt =>
                {
                    opt.MapFrom((src, _) => src?.DecimalSeparator?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.CategorySchemaExcludes, opt =>
                {
                    // The three list columns below use the same semicolon split as
                    // SupportedLanguages, so they keep empty entries too.
                    opt.MapFrom((src, _) => src?.CategorySchemaExcludes?.Split(';', StringSplitOptions.None));
                })
                .ForMember(dest => dest.LabelDimensionTemporals, opt =>
                {
                    opt.MapFrom((src, _) => src?.LabelDimensionTemporal?.Split(';', StringSplitOptions.None));
                })
                .ForMember(dest => dest.LabelDimensionTerritorials, opt =>
                {
                    opt.MapFrom((src, _) => src?.LabelDimensionTerritorial?.Split(';', StringSplitOptions.None));
                });
            // Has no ForMember rules, so members are copied only by matching names between the two
            // DTOs.
            CreateMap<NodeDto, NodeMinimalInfoDto>();


            CreateMap<ViewTemplate, ViewTemplateDto>()
                .ForMember(dest => dest.Title, opt =>
                {
                    opt.MapFrom((src, _) => src?.Title?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })

                .ForMember(dest => dest.NodeId, opt =>
                {
                    // The entity's foreign-key columns are exposed under the DTO's Id-named
                    // members; the same pattern is used for UserId below.
                    opt.MapFrom((src, _) => src?.NodeFK);
                })
                .ForMember(dest => dest.UserId, opt =>
                {
                    opt.MapFrom((src, _) => src?.UserFK);
                })
                .ForMember(dest => dest.Criteria, opt =>
                {
                    // A null, empty or whitespace-only Criteria column maps to null. Any other
                    // text is parsed as a JSON list of FilterCriteria.
                    opt.MapFrom((src, _) => string.IsNullOrWhiteSpace(src?.Criteria) ? null : DataBrowserJsonSerializer.DeserializeObject<List<FilterCriteria>>(src.Criteria, false));
                })
                .ForMember(dest => dest.HiddenDimensions, opt =>
                {
                    // Hidden dimensions are stored as a JSON array of strings and follow the same
                    // blank-to-null rule as Criteria.
                    opt.MapFrom((src, _) => string.IsNullOrWhiteSpace(src?.HiddenDimensions) ? null : DataBrowserJsonSerializer.DeserializeObject<List<string>>(src.HiddenDimensions, false));
                })
                .ForMember(dest => dest.DecimalSeparator, opt =>
                {
                    opt.MapFrom((src, _) => src?.DecimalSeparator?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.RoundingStrategy, opt =>
                {
                    opt.MapFrom((src, _) => src?.RoundingStrategy);
                })
                .ForMember(dest => dest.Type, opt =>
                {
                    // Type must be non-null here because it is not null-guarded. The comparison
                    // ignores case, so "view" and "VIEW" both give View. Any other text, including
                    // "Workspace" or an unknown word, gives Workspace.
                    opt.MapFrom((src, _) => src.Type.Equals(ViewTemplateType.View.ToString(), StringComparison.InvariantCultureIgnoreCase) ? ViewTemplateType.View : ViewTemplateType.Workspace);
                })
                .ForMember(dest => dest.SharedOnNodes, opt =>
                {
                    // Only View-type templates carry their sharing node ids, and ToHashSet
                    // collapses duplicates. Other types get an empty set. A View whose
                    // SharedOnNodes is null maps to null, not to an empty set.
                    opt.MapFrom((src, _) => src.Type.Equals(ViewTemplateType.View.ToString(), StringComparison.InvariantCultureIgnoreCase) ? src?.SharedOnNodes?.Select(x => x.NodeId).ToHashSet() : new HashSet<int>());
                });

            CreateMap<Dashboard, DashboardDto>()
                .ForMember(dest => dest.Title, opt =>
                {
                    opt.MapFrom((src, _) => src?.Title?.TransatableItemValues?.ToDictionary(k => k.Language, k => k.Value));
                })
                .ForMember(dest => dest.UserId, opt =>
                {
                    opt.MapFrom((src, _) => src?.UserFk);
                })
                .ForMember(dest => dest.ViewIds, opt =>
                {
                    // ViewIds and NodeIds hold only the ids taken from the join collections. A
                    // null collection gives a null member.
                    opt.MapFrom((src, _) => src?.Views?.Select(i => i.ViewTemplateId));
                })
                .ForMember(dest => dest.NodeIds, opt =>
                {
                    opt.MapFrom((src, _) => src?.Nodes?.Select(i => i.NodeId));
                })
                .ForMember(dest => dest.DashboardConfig, opt =>
                {
                    // The dashboard layout is stored as JSON for a jagged array of
                    // DashboardConfigItem, and a blank column gives null.
                    opt.MapFrom((src, _) => string.IsNullOrWhiteSpace(src?.DashboardConfig) ? null : DataBrowserJsonSerializer.DeserializeObject<DashboardConfigItem[][]>(src.DashboardConfig, false));
                })
                .ForMember(dest => dest.HubId, opt =>
                {
                    opt.MapFrom((src, _) => src?.HubFk);
                });

            // The import DTO already holds values in DTO form, so each member is copied as-is with
            // no dictionary building or JSON parsing.
            CreateMap<ImportDashboardDto, DashboardDto>()
                .ForMember(dest => dest.Title, opt =>
                {
                    opt.MapFrom((src, _) => src?.Title);
                })
                .ForMember(dest => dest.UserId, opt =>
                {
                    opt.MapFrom((src, _) => src?.UserId);
                })
                .ForMember(dest => dest.ViewIds, opt =>
                {
                    opt.MapFrom((src, _) => src?.ViewIds);
                })
                .ForMember(dest => dest.NodeIds, opt =>
                {
                    opt.MapFrom((src, _) => src?.NodeIds);
                })
                .ForMember(dest => dest.DashboardConfig, opt =>
                {
                    opt.MapFrom((src, _) => src?.DashboardConfig);
                })
                .ForMember(dest => dest.HubId, opt =>
                {
                    opt.MapFrom((src, _) => src?.HubId);
                })
                .ReverseMap();

          

          

            // The target is the same ViewTemplateDto as the one mapped from ViewTemplate above.
            CreateMap<ImportViewDto, Databrowser.API.INF.Domain.Models.Dto.ViewTemplate.ViewTemplateDto>()
            .ForMember(dest => dest.Title, opt =>
            {
                // Title is passed through unchanged. The ViewTemplate map above builds a
                // dictionary for this member instead.
                opt.MapFrom((src, _) => src?.Title);
            })
            .ForMember(dest => dest.NodeId, opt =>
            {
                opt.MapFrom((src, _) => src?.NodeId);
            })
            .ForMember(dest => dest.UserId, opt =>
            {
                opt.MapFrom((src, _) => src?.UserId);
            })
            .ForMember(dest => dest.Criteria, opt =>
            {
                // Criteria and HiddenDimensions are taken directly from the import DTO rather than
                // parsed from JSON text.
                opt.MapFrom((src, _) => src?.Criteria);
            })
            .ForMember(dest => dest.HiddenDimensions, opt =>
            {
                opt.MapFrom((src, _) => src?.HiddenDimensions);
            })
            .ForMember(dest => dest.DecimalSeparator, opt =>
            {
                opt.MapFrom((src, _) => src?.DecimalSeparator);
            })
            .ForMember(dest => dest.RoundingStrategy, opt =>
            {
                opt.MapFrom((src, _) => src?.RoundingStrategy);
            })
            .ForMember(dest => dest.Type, opt =>
            {
                // Type is read without a null check, unlike the other members of this map.
                opt.MapFrom((src, _) => src.Type);
            });
        }
    }

}
