/*
 * Logs a member in and checks which products the server state lets them see. The first test splits
 * the server's products by the member's programmes and checks the assist list against both halves.
 * The second test opens one product's page and then its terms.
 */
using System.Linq;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace DorvoRix.Tests
{
    public class AssistAndProductsTests
    {
        [Fact]
        public void TheAssistListShowsTheServersProductsForTheMemberLoggedIn()
        {
            using (var app = new AppSession())
            {
                // A second member is used so that the programme filter has products to leave out.
                app.LogIn("0731112233", "Annelie");
                app.Tap("24H Care");
                app.See("24H Assistant Services");
                app.Tap("24H Assistant Services");

                var member = app.State.FindByKeyword("0731112233");
                // Splits the products into those whose ProgrammeId is one of the member's
                // programmes (true) and all the rest (false).
                var products = app.State.Products.ToLookup(p => member.ProgrammeIds.Contains(p.ProgrammeId));
                foreach (var product in products[true])
                    app.See(product.Name);
                // Without at least one excluded product, the loop below would pass with nothing
                // checked.
                Assert.NotEmpty(products[false]);
                foreach (var product in products[false])
                    Assert.DoesNotContain(product.Name, Phone.Text);
            }
        }

        [Fact]
        public void AProductsInformationAndTermsShowOnProductInfoPage()
        {
            using (var app = new AppSession())
            {
                app.LogIn();
                var product = app.State.Products.First(p => p.Name == "Legal Assist");
                app.Tap("More");
                app.See("Product info & Terms");
                app.Tap("Product info & Terms");
                app.See("Legal Assist");
                app.Tap("Legal Assist");
                app.See("ProductInfoPage - Legal Assist");
                // The page's text must contain the product's information and, after the tap below,
                // its terms, exactly as the server state holds them.
                app.See(product.InfoHtml);
                app.Tap("Terms & Conditions");
                app.See(product.TermsHtml);
            }
        }
    }
}
