/*
 * Fetches the tenant's programme products with the cached bearer token from IAuthenticationService
 * and maps each API item onto a ProductModel for the app.
 */
namespace DorvoRix.Features.Api.Product
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using DorvoRix.Features.Api.Login;
    using DorvoRix.Features.Common;
    using DorvoRix.Features.Logging;
    using DorvoRix.Models.Products;
    using Xamarin.Forms;

    public class ProductService : IProductService
    {
        public IAuthenticationService AuthenticationService => DependencyService.Get<IAuthenticationService>();

        public IRestPoolService RestPoolService =>
            DependencyService.Get<IRestPoolService>() ?? new RestPoolService();

        public ILoggingService LoggingService => DependencyService.Get<ILoggingService>();

        /// <summary>
        /// A null response gives an empty list. Exceptions from getting the token, calling the API
        /// or converting ids are not caught here and reach the caller.
        /// </summary>
        public async Task<List<ProductModel>> GetProducts(SchemeProgrammeProductsRequestModel request)
        {
            var productsList = new List<ProductModel>();

            var bearerToken = await AuthenticationService.GetAuthToken();
            var response = await RestPoolService.ProductAPI.GetTenantProductsListAsync(bearerToken, request);

            if (response != null)
                foreach (var product in response.ProgrammeProducts)
                {
                    var productModel = new ProductModel
                    {
                        ProductId = System.Convert.ToInt32(product.ProductID),
                        ProductName = product.ProductName,
                        ProductIcon = product.ProductIcon,

                        ProgrammeId = product.ProgrammeId,
                        ProgrammeProducId = product.ProgrammeProducId,
                        ProductInfoHtml = product.ProductInfoHtml,
                        ProductDescriptionHtml = product.ProductDescriptionHtml,
                        ProductTermsHtml = product.ProductTermsHtml,
                        ProductShortDescriptionHtml = product.ProductShortDescriptionHtml
                    };

                    productsList.Add(productModel);
                }

            return productsList;
        }
    }
}
