/*
 * Groups a dataflow with its structure definition, codelist stubs, concept schemes and an endpoint
 * connector, as settable properties with no logic of their own.
 */
using System.Collections.Generic;
using Databrowser.API.EndPointConnector.Interfaces;
using DatabrowserAPI.INF.Domain.Models;

namespace DataBrowser.AC.Workers.Variables;

public class DataflowMetadata
{
    public IEndPointConnector EndPointConnector { get; set; }
    public Dataflow Dataflow { get; set; }
    public Dsd Dsd { get; set; }
    public List<Codelist> CodeListsStubs { get; set; }
    public List<ConceptScheme> ConceptSchemes { get; set; }
}
