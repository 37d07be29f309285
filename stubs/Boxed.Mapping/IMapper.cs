// Stand-in for Boxed.Mapping.IMapper<TSource, TDestination> (Boxed.Mapping, not served): the mapping
// contract DorvoRix's Helpers/BoxedMapper*.cs implement.
namespace Boxed.Mapping
{
    public interface IMapper<in TSource, in TDestination>
    {
        void Map(TSource source, TDestination destination);
    }
}
