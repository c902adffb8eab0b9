/*
 * Holds ordered name/value pairs and compares or formats them. SimpleItem is one immutable pair.
 * MultipleItem keeps a list of pairs in insertion order, and its name checks and equality compare
 * them position by position, so the same pairs in another order do not match.
 */
using System;
using System.Collections.Generic;


struct SimpleItem
{
    public readonly string Name;
    public readonly string Value;


    public SimpleItem(string name, string value)
    {
        Name = name;
        Value = value;
    }

    public string GetItemPresentation()
    {
        return Name + "=" + Value;
    }
}

class MultipleItem
{
    List<SimpleItem> _items = new List<SimpleItem>();

    public bool IsNamedOf(List<string> mname)
    {
        // A null list or a count mismatch fails at once. Two empty collections match, since the
        // loop never runs.
        if (mname == null || _items.Count != mname.Count)
            return false;

        for (int i = 0; i < _items.Count; i++)
        {
            if (_items[i].Name != mname[i])
                return false;
        }

        return true;
    }

    public bool EqualsTo(MultipleItem item)
    {
        // Equality needs the same count, plus the same name and the same value at each index.
        if (item == null || _items.Count != item._items.Count)
            return false;

        for (int i = 0; i < _items.Count; i++ )
        {
            if (_items[i].Name != item._items[i].Name || _items[i].Value != item._items[i].Value)
                return false;
        }
        return true;
    }

    public List<string> GetName()
    {
        List<string> res = null;
        res = new List<string>();
        for (int i = 0; i < _items.Count; i++)
        {
            res.Add(_items[i].Name);
        }
        return res;
    }

    public List<string> GetValue()
    {
        List<string> res = null;
        res = new List<string>();
        for (int i = 0; i < _items.Count; i++)
        {
            res.Add(_items[i].Value);
        }
        return res;
    }

    public string GetItemPresentation()
    {
        string res = null;
        res = "";
        // Pairs are joined with ';' and no trailing separator, so a=1 and b=2 give "a=1;b=2". An
        // empty collection gives an empty string.
        for (int i = 0; i < _items.Count; i++)
        {
            res += (i > 0 ? ";" : "") + _items[i].GetItemPresentation();
        }
        return res;
    }

    public void Add(SimpleItem item)
    {
        _items.Add(item);
    }

    public bool IsEmpty()
    {
        return _items.Count <= 0;
    }

    public IEnumerable<SimpleItem> GetItems()
    {
        return _items;
    }
}
