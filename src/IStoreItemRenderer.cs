/*
 * Contract for a store item view. It is initialised with a StoreItem and its controller, and it
 * exposes a buy button, a frame-click delegate setter, the current item and a selectMe action.
 */
using UnityEngine;

public interface IStoreItemRenderer
{
    void init(StoreItem sItem, IStoreController controller);

    GameObject BuyButton { get; }

    void setFrameClickDelegate(GarageController.FrameClickHandler item);

    StoreItem CurrentStoreItem {
        get;
        set;
    }

    void selectMe();

    
}
