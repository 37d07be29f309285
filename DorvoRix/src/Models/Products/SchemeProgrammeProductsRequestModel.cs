/*
 * Request identifying a user, a tenant and whether the user is a dependant.
 */
namespace DorvoRix.Models.Products
{
    public class SchemeProgrammeProductsRequestModel
    {
        public int UserId { get; set; }
        public int TenantId { get; set; }
        public bool IsDependant { get; set; }
    }
}
