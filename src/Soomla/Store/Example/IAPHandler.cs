using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
namespace Soomla.Store.Example{
public class IAPHandler : MonoBehaviour{

	public static List<LifetimeVG> LifetimeVGs;
		
		private static IAPHandler instance = null;
		
		void Awake(){
			
			// The first instance survives scene loads. A later one destroys only this component,
			// so its GameObject stays.
			if(instance == null){
				instance = this;
				DontDestroyOnLoad(gameObject);
			}else{
				Destroy(this);
			}
			
		}
    void Start(){
        // These are the only events you *MUST* listen to when using the SOOMLA Store.
        StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase += onMarketPurchase;     // remove this if you don't sell PurchaseWithMarket items
		SoomlaStore.Initialize(new IAPAssets());
    }

    void Update(){
    }

    /** Event Handlers **/
    public void onSoomlaStoreInitialized(){

    }

    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string,string> extra){
    }
	
}
}
