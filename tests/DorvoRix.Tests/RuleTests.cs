/*
 * Builds the same validators the view models use and checks Validate, IsValid and Errors for each
 * input. Cellphone and EmailPair construct the configured objects, and Split turns a |-separated
 * expected string into the array that Errors is compared with. The cases show that every rule runs
 * even after one fails, so a missing value can report two messages. A pair is valid only when both
 * items and the pair's own match rule pass.
 */
using System.Collections.Generic;
using DorvoRix.Framework.Validators;
using DorvoRix.Framework.Validators.Rules;
using Xunit;

namespace DorvoRix.Tests
{
    /// <summary>
    /// The validation rules as the profile and fast-track claim view models configure them
    /// (same rules, bounds and messages), so a change in a rule that would let a bad value through
    /// or block a good one fails here.
    /// </summary>
    public class ValidationRuleTests
    {
        /// <summary>
        /// Errors are compared as exact text, so each message must match the one the view models
        /// configure character for character.
        /// </summary>
        private const string PhoneRequired = "Phone Number Required";
        private const string PhoneLength = "Phone Number should have a maximun of 10 digits and minimun of 8";
        private const string EmailRequired = "Email Required";
        private const string InvalidEmail = "Invalid Email";
        private const string ConfirmEmailRequired = "Confirm Email Required";
        private const string EmailMismatch = "Email and confirm email don't match";

        // Cellphone / AlternateNumber in DependantProfileViewModel, ProfileDetailsViewModel and the
        // FastTrack claim view models: required, then 8 to 10 characters as entered.
        private static ValidatableObject<string> Cellphone()
        {
            var cellphone = new ValidatableObject<string>();
            cellphone.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = PhoneRequired });
            cellphone.Validations.Add(new IsLenghtValidRule<string> { ValidationMessage = PhoneLength, MaximunLenght = 10, MinimunLenght = 8 });
            return cellphone;
        }

        // EmailAddress in DependantProfileViewModel: format checked on Item1, Item2 required,
        // and the pair must match.
        private static ValidatablePair<string> EmailPair()
        {
            var email = new ValidatablePair<string>();
            email.Item1.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = EmailRequired });
            email.Item1.Validations.Add(new IsValidEmailRule<string> { ValidationMessage = InvalidEmail });
            email.Item2.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = ConfirmEmailRequired });
            email.Validations.Add(new MatchPairValidationRule<string> { ValidationMessage = EmailMismatch });
            return email;
        }

        /// <summary>
        /// "".Split('|') would give one empty element, so an empty string maps to no errors
        /// instead, while "a|b" gives two messages.
        /// </summary>
        private static string[] Split(string errors) =>
            errors.Length == 0 ? new string[0] : errors.Split('|');

        /// <summary>
        /// Whitespace-only text counts as missing, so "   " fails the required rule.
        /// </summary>
        [Theory]
        [InlineData("Smith", true)]
        [InlineData("   ", false)]
        public void RequiredFieldRejectsMissingOrBlankText(string value, bool expectedValid)
        {
            var name = new ValidatableObject<string> { Value = value };
            name.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Name Required" });

            Assert.Equal(expectedValid, name.Validate());
            Assert.Equal(expectedValid, name.IsValid);
            Assert.Equal(expectedValid ? new string[0] : new[] { "Name Required" }, name.Errors);
        }

        /// <summary>
        /// Eight characters pass while seven and eleven fail; null fails the required rule and then
        /// the length rule, so both messages appear in that order.
        /// </summary>
        [Theory]
        [InlineData("08212345", true, "")]
        [InlineData("0821234", false, PhoneLength)]
        [InlineData("08212345678", false, PhoneLength)]
        [InlineData(null, false, PhoneRequired + "|" + PhoneLength)]
        public void CellphoneAcceptsEightToTenCharacters(string value, bool expectedValid, string expectedErrors)
        {
            var cellphone = Cellphone();
            cellphone.Value = value;

            Assert.Equal(expectedValid, cellphone.Validate());
            Assert.Equal(expectedValid, cellphone.IsValid);
            Assert.Equal(Split(expectedErrors), cellphone.Errors);
        }

        /// <summary>
        /// Two spaces fail both rules in order, which shows the format rule still runs after the
        /// required rule has failed.
        /// </summary>
        [Theory]
        [InlineData("jane@example.co.za", "")]
        [InlineData("jane@example", InvalidEmail)]
        [InlineData("  ", EmailRequired + "|" + InvalidEmail)]
        public void EmailMustBeShapedLikeAnAddress(string value, string expectedErrors)
        {
            var email = new ValidatableObject<string> { Value = value };
            email.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = EmailRequired });
            email.Validations.Add(new IsValidEmailRule<string> { ValidationMessage = InvalidEmail });

            Assert.Equal(expectedErrors.Length == 0, email.Validate());
            Assert.Equal(Split(expectedErrors), email.Errors);
        }

        /// <summary>
        /// Matching valid addresses pass; a different confirmation fails only the pair rule; an
        /// empty confirmation fails Item2's required rule and the match; the same malformed address
        /// on both sides matches, but Item1's format error still makes the pair invalid.
        /// </summary>
        [Theory]
        [InlineData("jane@example.com", "jane@example.com", true, "", "", "")]
        [InlineData("jane@example.com", "jane@example.org", false, "", "", EmailMismatch)]
        [InlineData("jane@example.com", "", false, "", ConfirmEmailRequired, EmailMismatch)]
        [InlineData("jane@example", "jane@example", false, InvalidEmail, "", "")]
        public void EmailPairIsValidOnlyWhenBothItemsPassAndMatch(string email, string confirm, bool expectedValid,
            string expectedItem1Errors, string expectedItem2Errors, string expectedPairErrors)
        {
            var pair = EmailPair();
            pair.Item1.Value = email;
            pair.Item2.Value = confirm;

            Assert.Equal(expectedValid, pair.Validate());
            Assert.Equal(expectedValid, pair.IsValid);
            Assert.Equal(Split(expectedItem1Errors), pair.Item1.Errors);
            Assert.Equal(Split(expectedItem2Errors), pair.Item2.Errors);
            Assert.Equal(Split(expectedPairErrors), pair.Errors);
        }

        [Fact]
        public void CorrectedValueClearsErrorsAndNotifiesTheView()
        {
            // Starts from a validated mismatch so that Errors holds the mismatch message before
            // the correction.
            var pair = EmailPair();
            pair.Item1.Value = "jane@example.com";
            pair.Item2.Value = "jane@example.org";
            Assert.False(pair.Validate());

            var changed = new List<string>();
            // Subscribed only after the first Validate, so only notifications from the correction
            // and the second Validate are recorded.
            pair.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);
            pair.Item2.Value = "jane@example.com";

            Assert.True(pair.Validate());
            Assert.True(pair.IsValid);
            Assert.Empty(pair.Errors);
            // The view learns of the change through PropertyChanged for both Errors and IsValid on
            // the pair itself.
            Assert.Contains(nameof(pair.Errors), changed);
            Assert.Contains(nameof(pair.IsValid), changed);
        }
    }
}
