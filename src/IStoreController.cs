/*
 * Contract for a store controller that raises StoreItemUpdatedEvent, typed by StoreItemRenderer's
 * StoreItemUpdated delegate.
 */
using UnityEngine;

public interface IStoreController
{
    event StoreItemRenderer.StoreItemUpdated StoreItemUpdatedEvent;
}
