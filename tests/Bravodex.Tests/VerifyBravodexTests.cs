using System;
using System.Threading.Tasks;
using Android.Host;
using Android.Widget;
using Bravodex.Activities;
using Microsoft.AspNetCore.Builder;
using Xunit;
using Client = PhoneAppWebService.PhoneAppWebService;

public class VerifyBravodexTests
{
	private static int NewUser(Client client)
	{
		string email = Guid.NewGuid().ToString("N") + "@example.com";
		client.RegisterUser(email, "Ann", "", "", "GB", "en-GB", "secret1", "Android");
		return (int)client.LoginUser(email, "secret1")["result"]["user"]["id"];
	}

	// Verify opens on the module chosen in pairing (the motion module stand-in, module 30 of the
	// service seed) and waits for its serial number.
	private static void OpenVerify(int userId)
	{
		ScreenHost.Ready();
		ScreenHost.S.UserID_DB = userId;
		ScreenHost.S.BleDeviceName = "Bravodex 030";
		ScreenHost.Modules.Clear();
		ScreenHost.Open<ActivityVerifyBravodex>();
		Assert.True(ScreenHost.WaitFor(() => AppHost.Front.FindViewById<Button>(Bravodex.Resource.Id.buttonSubmit).Enabled));
		Assert.Null(HostUser.Type("etModRegPassword1", "modpw1"));
		Assert.Null(HostUser.Tap("buttonSubmit"));
	}

	// The module is registered for the user, its calibration found, and it is stored.
	[Fact]
	public async Task RegistersAndStoresTheModule()
	{
		WebApplication service = await ScreenHost.StartService();
		try
		{
			int userId = NewUser(new Client());
			OpenVerify(userId);

			Assert.True(ScreenHost.WaitFor(() => AppHost.Front is ActivityModuleList));
			object module = Assert.Single(ScreenHost.Modules);
			Assert.Equal("BDX1-000030", ScreenHost.Member(module, "SerialNumber"));
			Assert.Equal("C8:4F:1A:30:00:30", ScreenHost.Member(module, "MAC"));
			Assert.Equal("modpw1", ScreenHost.Member(module, "Password"));
			Assert.Equal(30, ScreenHost.Member(module, "ModuleID"));
			Assert.Equal(1, (int)new Client().AuthenticateModule("BDX1-000030", "modpw1", userId)["status"]);
		}
		finally
		{
			await service.StopAsync();
		}
	}

	// A module that another user holds is refused with the service's warning and not stored.
	[Fact]
	public async Task ModuleOfAnotherUserIsRefused()
	{
		WebApplication service = await ScreenHost.StartService();
		try
		{
			Client client = new Client();
			client.RegisterModuleForUser(NewUser(client), "BDX1-000030", "other1", "Theirs");
			OpenVerify(NewUser(client));

			TextView result = AppHost.Front.FindViewById<TextView>(Bravodex.Resource.Id.tvModCheckResult);
			Assert.True(ScreenHost.WaitFor(() => !string.IsNullOrEmpty(result.Text)));
			Assert.Equal("Module connected to a User", result.Text);
			Assert.IsType<ActivityVerifyBravodex>(AppHost.Front);
			Assert.Empty(ScreenHost.Modules);
		}
		finally
		{
			await service.StopAsync();
		}
	}
}
