/*
 * Checks that one store handler is kept across scenes and listens to the store events, and that
 * the share buttons log their message after a win.
 */
using System;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class ShareStoreTests : GameTest
{
	[Fact]
	public void StoreHandlerLivesAcrossScenesAndStartsTheStore()
	{
		ToMenu();
		IAPHandler h = Get<IAPHandler>("StoreHandler");
		// The handler must be a target of both events, not just present in the scene.
		Assert.Contains(h, Array.ConvertAll(StoreEvents.OnSoomlaStoreInitialized.GetInvocationList(), d => d.Target));
		Assert.Contains(h, Array.ConvertAll(StoreEvents.OnMarketPurchase.GetInvocationList(), d => d.Target));
		Assert.Contains("Store v0: 0 currencies, 0 goods, 0 packs, 0 categories; no billing, nothing is bought", log.ToString());
		IAPHandler second = new GameObject("Second").AddComponent<IAPHandler>();
		Do("wait 0.1");
		// Unity's overloaded == reports the destroyed duplicate component as null, while its
		// GameObject stays.
		Assert.True(second == null);
		Assert.NotNull(Find("Second"));
		Assert.NotNull(Get<IAPHandler>("StoreHandler"));
	}

	[Fact]
	public void ShareButtonsLogTheSolvedLevel()
	{
		OpenLevel(1);
		Do("tap StartButton", "wait 8", "tap ShareFacebook", "tap ShareTwitter", "tap ShareNative");
		// The third entry matches the native share line, whose label ends in ")".
		foreach (string s in new[] { "Facebook", "Twitter", ")" }) Assert.Contains(s + " share not sent: OMG! I solved level 1 in", log.ToString());
	}
}
