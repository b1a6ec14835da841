using Bravodex.Activities;
using Xunit;

public class MeasureUsingTests
{
	// A calibrated phone is taken at once, and the screen returns where eMeasureUsingReturnTo says.
	[Fact]
	public void CalibratedPhoneIsTakenAndReturnsToTheCaller()
	{
		ScreenHost.Ready();
		ScreenHost.S.FlagFirstTime = false;
		ScreenHost.S.FlagCalibrated = true;
		ScreenHost.S.FlagUseBLE = true;
		ScreenHost.SetGlobal("eMeasureUsingReturnTo", "Settings");
		ScreenHost.Open<ActivityMeasureUsing>();

		ScreenHost.Tap("tvMeasurePhone");

		Assert.True(ScreenHost.S.FlagUsePhone);
		Assert.False(ScreenHost.S.FlagUseBLE);
		Assert.IsType<ActivitySettingsMain>(Android.Host.AppHost.Front);
	}

	// An uncalibrated phone goes to its case size and calibration first.
	[Fact]
	public void UncalibratedPhoneGoesToTheCaseQuestion()
	{
		ScreenHost.Ready();
		ScreenHost.S.FlagCalibrated = false;
		ScreenHost.Open<ActivityMeasureUsing>();

		ScreenHost.Tap("tvMeasurePhone");

		Assert.IsType<CaseDimQuestionActivity>(Android.Host.AppHost.Front);
	}

	// A module: the device intro until it has been seen, then login for a user not signed in.
	[Fact]
	public void ModuleGoesToTheIntroThenToLogin()
	{
		ScreenHost.Ready();
		ScreenHost.S.FlagTutBravodexDeviceVideo = false;
		ScreenHost.S.UserID_DB = 0;
		ScreenHost.Open<ActivityMeasureUsing>();
		ScreenHost.Tap("tvMeasureBravodex");
		Assert.IsType<ActivityIntroBravodexDevice>(Android.Host.AppHost.Front);

		ScreenHost.S.FlagTutBravodexDeviceVideo = true;
		ScreenHost.Open<ActivityMeasureUsing>();
		ScreenHost.Tap("tvMeasureBravodex");
		Assert.IsType<ActivityLoginRegister>(Android.Host.AppHost.Front);
	}
}
