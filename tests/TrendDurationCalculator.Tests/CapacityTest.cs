/*
 * Tests the capacity section of the window WindowTest builds: the live clock, the end date and
 * duration texts, the device warning, and the switch between French and English. StartOn stops the
 * clock and fixes the start, so the end date can be matched as exact text.
 */
using System;
using System.Globalization;
using System.Threading;
using TrendDurationCalculator.Models;
using WPFLocalizeExtension.Engine;
using Xunit;

namespace TrendDurationCalculator.Tests
{
    /// <summary>
    /// Recorder A with every parameter, at 1 s, records 147000 s: 1 day 16 h 50 min (see
    /// ParametersListTest).
    /// </summary>
    public class CapacityTest : WindowTest
    {
        private void StartOn(DateTime start)
        {
            // Once unchecked, the ticks no longer overwrite StartDateTime.
            Capacity.DateTimeNowChecked = false;
            // Lets a tick already under way end before the start is set.
            Thread.Sleep(200);
            Capacity.StartDateTime = start;
        }

        [Fact]
        public void TheCapacityShowsTheEndDateAndTheDurationOfTheDevice()
        {
            // With "now" checked, each tick moves the start to the current time, so within 300 ms
            // it has grown and stays less than a second behind.
            Assert.True(Capacity.DateTimeNowChecked);
            var tick = Capacity.StartDateTime;
            Thread.Sleep(300);
            Assert.True(Capacity.StartDateTime > tick);
            Assert.True(DateTime.Now - Capacity.StartDateTime < TimeSpan.FromSeconds(1));
            Assert.False(Capacity.TrendRecordingDurationAvert);

            StartOn(new DateTime(2026, 1, 1, 8, 0, 0));
            // 147000 s are 40 h 50 min, and 2026-01-01 08:00 plus that is 3 January at 00:50,
            // which en-US shows as 12:50 AM.
            Assert.Equal("Saturday, January 3, 2026 12:50 AM", Capacity.EndDateTime);
            Assert.Equal("1 days, 16 hours, 50 minutes", Capacity.RecordingDurationDateTime);

            // 147000 h are 6125 days: 16 years of 365 days and 285 days.
            Parameters.ParameterAcquiringPeriod.Unit = AcquisitionPeriodUnit.Hours;
            Assert.Equal("16 years, 285 days, 0 hours", Capacity.RecordingDurationDateTime);

            // Past DateTime.MaxValue, the end shows MaxValue in the chosen culture, not the
            // thread's.
            var threadCulture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Adding the 16-year duration to 9999-01-01 goes past the last date, so the end
                // shows DateTime.MaxValue, 31 December 9999 at 23:59.
                Capacity.StartDateTime = new DateTime(9999, 1, 1);
                Assert.Equal("Friday, December 31, 9999 11:59 PM", Capacity.EndDateTime);
            }
            finally
            {
                CultureInfo.CurrentCulture = threadCulture;
            }

            Parameters.ParameterAcquiringPeriod.Value = 0;
            // A period of 0 s shows dashes in place of numbers.
            Assert.Equal("-- days, -- hours, -- minutes", Capacity.RecordingDurationDateTime);

            Devices.SelectedDeviceIndex = 1;
            // Recorder B raises the warning that Recorder A leaves off.
            Assert.True(Capacity.TrendRecordingDurationAvert);
        }

        [Fact]
        public void FrenchAndEnglishSwitchTheCultureAndTheCapacityTexts()
        {
            StartOn(new DateTime(2026, 1, 1, 8, 0, 0));

            // Choosing French turns English off, and the new culture reaches LocalizeDictionary
            // and the capacity texts.
            Header.LanguageFrSelected = true;
            Assert.False(Header.LanguageEnSelected);
            Assert.Equal("fr-FR", LocalizeDictionary.Instance.Culture.Name);
            Assert.Equal("fr-FR", Capacity.CultureInfoName);
            Assert.Equal("samedi 3 janvier 2026 00:50", Capacity.EndDateTime);
            Assert.Equal("1 jours, 16 heures, 50 minutes", Capacity.RecordingDurationDateTime);

            Header.LanguageEnSelected = true;
            Assert.False(Header.LanguageFrSelected);
            Assert.Equal("en-US", Capacity.CultureInfoName);
            Assert.Equal("Saturday, January 3, 2026 12:50 AM", Capacity.EndDateTime);
            Assert.Equal("1 days, 16 hours, 50 minutes", Capacity.RecordingDurationDateTime);
        }
    }
}
