// Stand-in for Boxed.Mapping.MapperExtensions (Boxed.Mapping, not served): only the single-object Map
// that DorvoRix calls; it creates the destination and lets the mapper fill it.
using System;

namespace Boxed.Mapping
{
    public static class MapperExtensions
    {
        public static TDestination Map<TSource, TDestination>(this IMapper<TSource, TDestination> mapper, TSource source)
            where TDestination : new()
        {
            if (mapper == null)
            {
                throw new ArgumentNullException(nameof(mapper));
            }

            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            var destination = new TDestination();
            mapper.Map(source, destination);
            return destination;
        }
    }
}
