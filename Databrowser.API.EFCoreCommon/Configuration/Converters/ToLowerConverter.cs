/*
 * Value converters and comparers that lower-case strings on both write and read. Change tracking
 * therefore treats strings that differ only in case as equal, and the lower-cased form is the one
 * kept as the snapshot. The plain pair lower-cases its input unconditionally. The nullable pair
 * maps null to null, and its comparer hashes null as 0.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace Databrowser.API.EFCoreCommon.Configuration.Converters
{
    public class ToLowerConverter : ValueConverter<string, string>
    {
        public ToLowerConverter() : base(s => s.ToLower(), s => s.ToLower())
        {

        }
    }
    public class ToLowerComparer : ValueComparer<string>
    {
        public ToLowerComparer() : base(
        (s1, s2) => (s1 == null ? null : s1.ToLower()) == (s2 == null ? null : s2.ToLower()),
        s => s.ToLower().GetHashCode(),
        s => s.ToLower())
        { }
    }
    public class ToLowerNullableConverter : ValueConverter<string, string>
    {
        public ToLowerNullableConverter() : base(s => (s == null ? null : s.ToLower()), s => (s == null ? null : s.ToLower()))
        {

        }
    }
    public class ToLowerNullableComparer : ValueComparer<string>
    {
        public ToLowerNullableComparer() : base(
        (s1, s2) => (s1 == null ? null : s1.ToLower()) == (s2 == null ? null : s2.ToLower()),
        s => (s == null ? 0 : s.ToLower().GetHashCode()),
        s => (s == null ? null : s.ToLower()))
        { }
    }
}
