using DorvoRix.Models.Products;
using Refit;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Product
{
    /// <summary>
    /// The token goes in the header; the request model, sent as the body, chooses the products.
    /// </summary>
    public interface IProductAPI
    {
        //Gateway/Product/GetTenantProductsList
        [Post("/Product/GetTenantProductsList")]
        Task<ProducstReturnModel> GetTenantProductsListAsync([Header("Authorization")] string authToken,
                                                             [Body] SchemeProgrammeProductsRequestModel request);
      
    }
}
