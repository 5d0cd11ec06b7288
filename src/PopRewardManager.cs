/*
 * Queues reward items for a popup and shows them one at a time, saving each reward through
 * DataManager at the moment it is queued. SetPopItems stores a bundle with the item's name from
 * _item.list. When the list was empty before that, it also opens the popup and shows that reward
 * at once. PopRewardClose advances bundleIndex to the next queued bundle. After the last bundle it
 * hides the popup, empties the list and resets the index. ShareInstance refers to the last
 * instance whose Awake ran.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One queued reward as handed to PopItem: item id, display name, amount and a trophy title, which
/// is string.Empty when there is none.
/// </summary>
public class ItemBundle
{
    public int id;
    public int count;
    public string name;
    public string trophyTitle;

    public ItemBundle(int _id, string _name,int _count,string _trophyTitle)
    {
        id = _id;
        name = _name;
        count = _count;
        trophyTitle = _trophyTitle;
    }
   
}
public class PopRewardManager : MonoBehaviour
{
    public static PopRewardManager ShareInstance;

    public Entity_Item _item;

    public List<ItemBundle> _itemBundleList;
    public ItemBundle _itemBundle;
    public int bundleIndex;

    public int moveIndex;

    public GameObject _popRewardObj;
    public PopItem _popItem;

    public ShopManager _sm;

    private void Awake()
    {
        _itemBundleList = new List<ItemBundle>();
        bundleIndex = 0;
        ShareInstance = this;
    }

    /// <summary>
    /// Id 11 is saved through SaveItemGamePlaySet, and any other id at slot id - 1, so id 3 goes to
    /// slot 2.
    /// </summary>
    public void SetPopItems(int id, int count , string trophyTitle)
    {
        Debug.Log("" + id + "____" + count);
        ItemBundle _newItem = new ItemBundle(id,_item.list[id].name,count, trophyTitle);
        _itemBundleList.Add(_newItem);
        if(id == 11)
        {
            DataManager.Instance.SaveItemGamePlaySet(count);
        }
        else  
            DataManager.Instance.SaveItemData(id - 1, count);

        Debug.Log(_itemBundleList.Count + " = _itemBundleList");
        // A count of 1 means no popup was open, so this reward is shown now; later rewards wait
        // for PopRewardClose.
        if (_itemBundleList.Count == 1)
        {
            _popRewardObj.SetActive(true);
            Debug.Log(_item.list[id].name);
            _popItem.SetPopItemOne(id, _item.list[id].name, count, trophyTitle);
        }
    }
    /// <summary>
    /// Queues a reward without a trophy title; ids 0 and 10 run their own DataManager actions
    /// instead of an item save.
    /// </summary>
    public void SetPopItems(int id, int count )
    {
        Debug.Log("" + id + "____" + count);
        ItemBundle _newItem = new ItemBundle(id, _item.list[id].name, count, string.Empty);
        _itemBundleList.Add(_newItem);
        if(id == 0)
        {
            DataManager.Instance.ConfirmPreRegistration();
        }
        else if(id == 10)
        {
            DataManager.Instance.BuyOffAd();
            _sm.BuyEnableAD();
        }
        else if (id == 11)
        {
            DataManager.Instance.SaveItemGamePlaySet(count);
        }
        else 
            DataManager.Instance.SaveItemData(id - 1, count);

        Debug.Log(_itemBundleList.Count + " = _itemBundleList");
        if (_itemBundleList.Count == 1)
        {
            _popRewardObj.SetActive(true);
            if (id == 0 || id == 10)
            {
                _popItem.SetPopItemOne(id, _item.list[id].name);
            }
            else 
            {
                Debug.Log(_item.list[id].name);
                _popItem.SetPopItemOne(id, _item.list[id].name,  count);
            }

        }
    }
    public void PopRewardClose()
    {
        // bundleIndex marks the bundle on screen; index 0 was already shown by SetPopItems.
        bundleIndex++;
        if (bundleIndex < _itemBundleList.Count)
        {
            // Rewards queued without a trophy carry string.Empty, which picks the overload without
            // a title. Ids 0 and 10 are shown without a count, as when they open the popup.
            if(_itemBundleList[bundleIndex].trophyTitle != string.Empty)
            {
                _popItem.SetPopItemOne(_itemBundleList[bundleIndex].id, _itemBundleList[bundleIndex].name, _itemBundleList[bundleIndex].count, _itemBundleList[bundleIndex].trophyTitle);
            }
            else if (_itemBundleList[bundleIndex].id == 0 || _itemBundleList[bundleIndex].id == 10)
            {
                _popItem.SetPopItemOne(_itemBundleList[bundleIndex].id, _itemBundleList[bundleIndex].name);
            }
            else
            {
                _popItem.SetPopItemOne(_itemBundleList[bundleIndex].id, _itemBundleList[bundleIndex].name, _itemBundleList[bundleIndex].count);
            }
        }
        else if (bundleIndex >= _itemBundleList.Count)
        {
            // With 3 bundles, the third close makes bundleIndex 3 and lands here; the reset lets
            // the next SetPopItems open the popup again.
            _popRewardObj.SetActive(false);
            _itemBundleList.Clear();
            bundleIndex = 0;
        }




    }
}
