/*
 * Unit tests that call the app's mappers, HTML helper and value converters directly, with no
 * AppSession. Mapper tests fill each field of one model, map it, and check each field of the
 * result. Converter tests pass a value, and where needed a control as the parameter, to Convert or
 * ConvertBack and check what comes back. Several converters read the parameter control's Text or
 * BindingContext, so the tests build a bare Entry or Label with just those set.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Boxed.Mapping;
using DorvoRix.Converters;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using DorvoRix.Helpers;
using DorvoRix.Models.Chat;
using DorvoRix.Models.DTOs;
using DorvoRix.Models.Profile;
using Xamarin.Forms;
using Xunit;

namespace DorvoRix.Tests
{
    /// <summary>
    /// The mappers the log-in (LoginOtpPageViewModel, UserService) and profile update
    /// (ProfileDetailsViewModel) jobs call, and the HTML clean-up the About page shows.
    /// Every field gets a distinct value, so a crossed pair of fields fails.
    /// </summary>
    public class MapperTests
    {
        [Fact]
        public void UserFromServerCarriesEveryProfileField()
        {
            var dto = new UserModelDto
            {
                Id = 42, FirstName = "Jane", LastName = "Doe", IDPassportNumber = "8001015009087",
                Email = "jane@example.com", Gender = "F", Phone = "0821234567", AlternateNumber = "0117654321",
                AvatarUrl = "avatar-42.png"
            };

            UserModel user = new BoxedMapperUserModelDtoToUser().Map(dto);

            Assert.Equal(42, user.UserId);
            Assert.Equal("Jane", user.Name);
            Assert.Equal("Doe", user.Surname);
            Assert.Equal("8001015009087", user.IdNumber);
            Assert.Equal("jane@example.com", user.EmailAddress);
            Assert.Equal("F", user.Gender);
            Assert.Equal("0821234567", user.MobilePhoneNumber);
            Assert.Equal("0117654321", user.AlternateNumber);
            // The only derived field: the relative AvatarUrl is joined onto App.BaseImageUrl
            // rather than copied as is.
            Assert.Equal(App.BaseImageUrl + "avatar-42.png", user.ImagePath);
        }

        [Fact]
        public void ProfileUpdateSendsEveryEditedField()
        {
            var user = new UserModel
            {
                UserId = 7, Name = "John", Surname = "Smith", IdNumber = "P1234567", EmailAddress = "john@example.com",
                Gender = "M", MobilePhoneNumber = "0831112222", AlternateNumber = "0213334444"
            };

            // The reverse mapping is checked for the eight editable fields; no image field is
            // compared in this direction.
            UserModelDto dto = new BoxedMapperUserToUserModelDto().Map(user);

            Assert.Equal(7, dto.Id);
            Assert.Equal("John", dto.FirstName);
            Assert.Equal("Smith", dto.LastName);
            Assert.Equal("P1234567", dto.IDPassportNumber);
            Assert.Equal("john@example.com", dto.Email);
            Assert.Equal("M", dto.Gender);
            Assert.Equal("0831112222", dto.Phone);
            Assert.Equal("0213334444", dto.AlternateNumber);
        }

        /// <summary>
        /// Tags are dropped and &amp;amp; becomes &amp;; &lt;br/&gt; and &lt;BR&gt; both become a
        /// newline; a paragraph holding only a space gives an empty string, and so does null,
        /// without an exception.
        /// </summary>
        [Theory]
        [InlineData("<p>We cover <b>cars</b> &amp; homes.</p>", "We cover cars & homes.")]
        [InlineData("Line one<br/>Line two<BR>Line three", "Line one\nLine two\nLine three")]
        [InlineData("<p> </p>", "")]
        [InlineData(null, "")]
        public void AboutTextHasNoTags(string html, string expected)
        {
            Assert.Equal(expected, HTMLhelper.RemoveHTML(html));
        }
    }

    /// <summary>
    /// The converters the pages bind. Without a running Application the colour resources fall back
    /// to Color.Default, so the colour cases tell the highlighted border (not transparent) from the
    /// resting border of a dark page (transparent).
    /// </summary>
    public class ConverterTests
    {
        /// <summary>
        /// Passed to every Convert call so that no case depends on the machine's culture.
        /// </summary>
        private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

        /// <summary>
        /// Null counts as not true, so it converts to true in both directions, just like false.
        /// </summary>
        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        [InlineData(null, true)]
        public void InverseBoolNegatesBothWays(object value, bool expected)
        {
            var converter = new InverseBoolConverter();

            Assert.Equal(expected, converter.Convert(value, typeof(bool), null, Culture));
            Assert.Equal(expected, converter.ConvertBack(value, typeof(bool), null, Culture));
        }

        [Fact]
        public void FirstValidationErrorShowsTheFirstFailedRuleOrNothing()
        {
            var converter = new FirstValidationErrorConverter();
            var cellphone = new ValidatableObject<string>();
            cellphone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Phone Number Required" });
            cellphone.Validations.Add(new IsLenghtValidRule<string> { ValidationMessage = "Too short", MinimunLenght = 8, MaximunLenght = 10 });

            // The value is still null, so both rules fail, and the converter shows only the first
            // message, Phone Number Required.
            cellphone.Validate();
            Assert.Equal("Phone Number Required", converter.Convert(cellphone.Errors, typeof(string), null, Culture));

            cellphone.Value = "0821234567";
            cellphone.Validate();
            // When every rule passes, the converter returns an empty string, not null.
            Assert.Equal(string.Empty, converter.Convert(cellphone.Errors, typeof(string), null, Culture));
        }

        /// <summary>
        /// Visible only for an unfocused entry whose text is non-empty and not a full address;
        /// focus, a valid address or empty text each hide the message.
        /// </summary>
        [Theory]
        [InlineData(false, "jane@example", true)]
        [InlineData(true, "jane@example", false)]
        [InlineData(false, "jane@example.com", false)]
        [InlineData(false, "", false)]
        public void EmailMessageShowsAfterLeavingAnInvalidEntry(bool isFocused, string text, bool expectedVisible)
        {
            var entry = new Entry { Text = text };

            // The focus flag is the value, and the Entry is the parameter the converter reads the
            // text from.
            Assert.Equal(expectedVisible, new StringToBooleanConverter().Convert(isFocused, typeof(bool), entry, Culture));
        }

        /// <summary>
        /// Exposes only the two flags the border converters read from the Entry's BindingContext.
        /// </summary>
        private class EntryViewModel
        {
            public bool IsInvalidEmail { get; set; }
            public bool IsInvalidPhone { get; set; }
        }

        /// <summary>
        /// The mobile converter follows IsInvalidPhone and the plain one follows IsInvalidEmail;
        /// for example, mobile false with only the email flag set gives red, while mobile true with
        /// the same flags gives the transparent resting border.
        /// </summary>
        [Theory]
        [InlineData(false, true, false, true)]
        [InlineData(false, false, true, false)]
        [InlineData(true, false, true, true)]
        [InlineData(true, true, false, false)]
        public void BorderIsRedOnlyWhileTheViewModelFlagsItsOwnField(bool mobile, bool isInvalidEmail, bool isInvalidPhone, bool expectedRed)
        {
            ErrorValidationColorConverter converter = mobile ? new ErrorValidationColorConverterForMobile() : new ErrorValidationColorConverter();
            converter.PageVariantParameter = 0;
            var entry = new Entry { BindingContext = new EntryViewModel { IsInvalidEmail = isInvalidEmail, IsInvalidPhone = isInvalidPhone } };

            // The Entry is passed as both the value and the parameter.
            var colour = (Color)converter.Convert(entry, typeof(Color), entry, Culture);

            Assert.Equal(expectedRed, colour != Color.Transparent);
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void FocusedBorderLeavesTheRestingColour(bool isFocused, bool expectedTransparent)
        {
            // With parameter "0" the unfocused colour is transparent, and focusing moves the
            // border off that resting colour.
            var colour = (Color)new BooleanToColorConverter().Convert(isFocused, typeof(Color), "0", Culture);

            Assert.Equal(expectedTransparent, colour == Color.Transparent);
        }

        [Theory]
        [InlineData("Photo", "Photo")]
        [InlineData("Text", "See you at ten")]
        public void ChatPreviewShowsTheMessageOnlyForText(string messageType, string expected)
        {
            var label = new Label { BindingContext = new ChatDetail { Message = "See you at ten" } };

            // For Text the converter returns the Message of the label's ChatDetail; for Photo it
            // shows the type name itself.
            Assert.Equal(expected, new StringToMessageTypeConverter().Convert(messageType, typeof(string), label, Culture));
        }

        [Theory]
        [InlineData("data:image/png;base64,AAEC/w==")]
        [InlineData("AAEC/w==")]
        public async Task ProfilePhotoDecodesWithOrWithoutDataPrefix(string base64)
        {
            // Both inputs must give the same four bytes 0, 1, 2 and 255, so the
            // data:image/png;base64, prefix has to be removed before decoding.
            var source = (StreamImageSource)new Base64StringToImageSourceConverter().Convert(base64, typeof(ImageSource), null, Culture);

            // StreamImageSource hands out its stream through an async call, so the test awaits it
            // and copies it out to compare the bytes.
            using (var stream = await source.Stream(CancellationToken.None))
            using (var bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                Assert.Equal(new byte[] { 0, 1, 2, 255 }, bytes.ToArray());
            }
        }
    }
}
