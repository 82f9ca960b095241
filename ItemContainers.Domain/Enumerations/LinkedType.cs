/*
 * Kinds of link target with fixed values: node, two SOAP versions or REST.
 */
namespace ItemContainers.Domain.Enumerations
{
    public enum LinkedType
    {
        Node = 0,
        SoapV21 = 1,
        SoapV20 = 2,
        Rest = 3,
    }
}
