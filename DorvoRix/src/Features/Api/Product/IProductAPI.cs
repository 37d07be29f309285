/*
 * Refit client that fetches scheme programme products with a GET carrying the caller's token and
 * the serialized request model.
 */
using DorvoRix.Models.Products;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Product
{
    public interface IProductAPI
    {
        [Get("/api/SchemeProgrammes/Products")]
        Task<SchemeProgrammeProductsReturnModel> GetTenantProductsListAsync([Header("Authorization")] string authToken, [Body(BodySerializationMethod.Serialized)] SchemeProgrammeProductsRequestModel request);
    }
}
