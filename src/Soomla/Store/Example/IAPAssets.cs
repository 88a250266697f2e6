/*
 * Supplies the store asset catalog to SoomlaStore.Initialize: version 0 and empty arrays for
 * currencies, goods, currency packs and categories, so nothing is registered.
 */
using UnityEngine;
using Soomla.Store;
namespace Soomla.Store.Example{
public class IAPAssets : IStoreAssets {

    /** IStoreAssets **/

    public int GetVersion() {
        return 0;
    }

    public VirtualCurrency[] GetCurrencies() {
        return new VirtualCurrency[0];
    }

    public VirtualGood[] GetGoods() {
        return new VirtualGood[0];
    }

    public VirtualCurrencyPack[] GetCurrencyPacks() {
        return new VirtualCurrencyPack[0];
    }

    public VirtualCategory[] GetCategories() {
        return new VirtualCategory[0];
    }
}
}
