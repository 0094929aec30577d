/*
 * Hides its own object as soon as any of the listed shop items is owned. This is checked at Start
 * and on every balance-change GoodEvent.
 */
using Project.Events;
using Project.Services;
using Project.Shop;
using UnityEngine;

public class StoreDisabler : MonoBehaviour, IEventListener<GoodEvent>
{
    [SerializeField]
    private ShopItem[] items;

    void IEventListener<GoodEvent>.HandleEvent(GoodEvent e)
    {
        if (e.Special == GoodEvent.BALANCE_CHANGED)
        {
            UpdateView();
        }
    }

    void Start()
    {
        UpdateView();
    }
    
    void UpdateView()
    {
        foreach (var i in items)
        {
            if (StoreService.HasItem(i.itemId))
            {
                // Deactivating fires OnDisable but not OnDestroy, so the listener stays
                // registered. A later balance change can run this check again on the hidden
                // object.
                gameObject.SetActive(false);
            }
        }
    }

    void OnEnable()
    {
        Notification<GoodEvent>.AddListener(this);
	}
	
	void OnDestroy() 
	{
        Notification<GoodEvent>.RemoveListener(this);
    }
}
