/*
 * Tests licence scanning by writing a generated barcode picture into the phone's photo folder,
 * tapping a scan button and following the result through the list and detail pages. Barcode builds
 * a PDF417 image from a %-separated field string, and Photo saves it as a PNG where the camera and
 * gallery look. ChangesOffTheMainThread must be set up after the licence screen is open and before
 * the scan tap, so it watches the view model that handles the scan. The blank-picture test checks
 * that a failed scan shows the server's message and adds no licence.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using ZXing;
using ZXing.Common;

namespace DorvoRix.Tests
{
    public class LicenceTests
    {
        // A driver's licence barcode: its 22 fields in the order the licence service reads them.
        static readonly string[] DriversLicence =
        {
            "8903125432081", "DLAMINI", "NS", "F", "0", "1989-03-12", "4025007XK2Q8", "ZA", "01", "2023-05-02", "2028-05-01",
            "P", "2026-01-31", "B", "0", "2009-07-14", "EB", "1", "2015-02-20", "", "", "",
        };

        [Fact]
        public void ScannedDriversLicenceIsListedAndItsDetailPageShowsItsFields()
        {
            using (var app = new AppSession())
            {
                OpenProfileMenu(app);
                app.Tap("Drivers Licenses");
                app.See("MOKOENA");
                // The fields are wrapped in % at both ends as well as between them, so the string
                // starts with % and the three empty trailing fields end it as %%%%.
                Photo(app, "licence.png", Barcode("%" + string.Join("%", DriversLicence) + "%"));
                var offMainThread = ChangesOffTheMainThread();

                app.Tap("Scan Drivers License");
                app.See("Scan successful.");
                app.See("Driver's licence of NS DLAMINI saved.");
                Assert.False(offMainThread(), "the scan changed the screen off the main thread");
                app.Tap("Back to Documents");
                app.See("NS | DLAMINI");
                app.Tap("DLAMINI");

                // Only fields longer than one character are looked for, which leaves out the empty
                // ones and single-character codes such as F, 0, P, B and 1.
                foreach (var field in DriversLicence.Where(f => f.Length > 1))
                    app.See(field);
            }
        }

        [Fact]
        public void ScanOverlayOpensNothingAndAPhotoWithoutABarcodeShowsTheErrorPanelWithTheServersMessage()
        {
            using (var app = new AppSession())
            {
                OpenProfileMenu(app);
                app.Tap("Drivers Licenses");
                app.See("MOKOENA");
                app.Tap("Scan Overlay");
                using (var blank = new SKBitmap(400, 300))
                {
                    // Filled white so the picture holds nothing a barcode reader could decode.
                    blank.Erase(SKColors.White);
                    Photo(app, "blank.png", blank);
                }

                app.Tap("Scan Drivers License");
                app.See("Not able to scan.");
                app.See("No driver's licence barcode was found in the picture.");
                // The member still has only the one driver's licence listed at the start, so the
                // failed scan stored nothing.
                Assert.Single(app.State.DriversLicencesOf(1001));
            }
        }

        [Fact]
        public void ScannedVehicleLicenceLandsAmongTheVehicleLicences()
        {
            using (var app = new AppSession())
            {
                OpenProfileMenu(app);
                app.Tap("Vehicle Licenses");
                app.See("COROLLA CROSS");
                // Unlike the driver's licence, the vehicle fields are only separated by %, with
                // none at the start or end.
                Photo(app, "disc.png", Barcode(string.Join("%", "4025T1PX", "4025002M7K1D", "KL12MNGP", "Hatch back", "VOLKSWAGEN",
                    "POLO VIVO", "Red", "AAVZZZ6RZHU012345", "CWV123456", "2026-11-30", "2019")));
                var offMainThread = ChangesOffTheMainThread();

                app.Tap("Scan");
                app.See("SUCCESS!");
                app.See("Vehicle licence of KL12MNGP saved.");
                Assert.False(offMainThread(), "the scan changed the screen off the main thread");
                app.Tap("Done");
                app.See("POLO VIVO | 4025002M7K1D");
                // The existing COROLLA CROSS entry must still be listed beside the new one.
                app.See("COROLLA CROSS");
                Assert.Contains(app.State.VehicleLicencesOf(1001), l => l.RegisterNumber == "KL12MNGP");

                app.Tap("POLO VIVO");
                app.See("AAVZZZ6RZHU012345");
                app.See("CWV123456");
            }
        }

        static void OpenProfileMenu(AppSession app)
        {
            app.LogIn();
            app.Tap("Profile");
            app.See("Vehicle Licenses");
        }

        // Tells from now on whether the screen's view model has announced a change away from the main thread, where
        // the views bound to it live.
        static Func<bool> ChangesOffTheMainThread()
        {
            // The cast below throws if the current page's BindingContext does not implement
            // INotifyPropertyChanged; |= keeps the flag true once any change arrives off the main
            // thread, however many later changes come on it.
            var off = false;
            ((INotifyPropertyChanged)Phone.CurrentPage.BindingContext).PropertyChanged += (sender, e) => off |= Device.IsInvokeRequired;
            return () => off;
        }

        // A picture of the barcode, as a phone's camera would see it printed on the licence.
        static SKBitmap Barcode(string contents)
        {
            // PDF417 at 900 by 300 pixels with a 20-pixel margin; the writer returns raw pixel
            // bytes rather than an image.
            var writer = new BarcodeWriterPixelData
            {
                Format = BarcodeFormat.PDF_417,
                Options = new EncodingOptions { Width = 900, Height = 300, Margin = 20 },
            };
            var pixels = writer.Write(contents);
            // Bgra8888 matches the four-bytes-per-pixel layout of the writer's pixel data, so the
            // bytes can go straight into the bitmap's memory without conversion.
            var bitmap = new SKBitmap(pixels.Width, pixels.Height, SKColorType.Bgra8888, SKAlphaType.Premul);
            // The copy length is the writer's array length, which equals width × height × 4 for a
            // bitmap of the writer's width and height.
            Marshal.Copy(pixels.Pixels, 0, bitmap.GetPixels(), pixels.Pixels.Length);
            return bitmap;
        }

        // Puts the picture in the phone's photo folder, where the camera and the gallery find it.
        static void Photo(AppSession app, string name, SKBitmap picture)
        {
            // Written under the session's device directory; an existing file with the same name is
            // overwritten.
            using (var png = picture.Encode(SKEncodedImageFormat.Png, 100))
                File.WriteAllBytes(Path.Combine(app.Device, "photos", name), png.ToArray());
        }
    }
}
