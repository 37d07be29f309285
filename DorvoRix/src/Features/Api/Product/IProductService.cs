/*
 * Contract that returns the product list for a scheme programme products request.
 */
using DorvoRix.Models.Products;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DorvoRix.Features.Api.Product
{
    public interface IProductService
    {
        Task<List<ProductModel>> GetProducts(SchemeProgrammeProductsRequestModel request);
    }
}
