/*
 * Builds a tab strip at runtime. Each added tab creates a header under one container and a content
 * panel under another, kept in two lists whose indices match. Clicking a header or setting
 * SelectedTab goes through SelectTab, which flips the header states, raises OnTabChanged and shows
 * only the panel at the chosen index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuareTix.V2.Tabs;

public class TabsWidget : MonoBehaviour
{
    public event Action<int> OnTabChanged;

    [Header("Prefabs")] [SerializeField] private TabPanel tabPrefab;
    [SerializeField] private Transform container;
    [Header("Prefabs")] [SerializeField] private Tab tabHeaderPrefab;
    [SerializeField] private Transform tabsContainer;

    [SerializeField] private Sprite[] icons;

    private List<Tab> tabs = new List<Tab>();
    private List<TabPanel> tabsContainers = new List<TabPanel>();

    private int selectedTab;

    public List<TabPanel> Widgets => tabsContainers;

    public int SelectedTab
    {
        get => selectedTab;
        set => SelectTab(value);
    }
    
    // Adding a new tab
    public int AddTab(TabIcon icon)
    {
        return AddTab((int)icon);
    }

    // Adding a new tab
    public int AddTab(int tabIconIndex = -1)
    {
        // The default of -1, or any index past the icons array, adds no tab and returns -1.
        if (!CheckIndexBounds(tabIconIndex))
        {
            return -1;
        }

        return AddTab(icons[tabIconIndex]);
    }

    // Adding a new tab with a sprite
    public int AddTab(string spriteName)
    {
        // A failed Resources.Load gives a null sprite and still adds the tab.
        return AddTab(Resources.Load<Sprite>(spriteName));
    }

    // Adding a new tab with an image
    public int AddTab(Sprite tabImage)
    {
        Tab tab = Instantiate(tabHeaderPrefab, tabsContainer);
        SetupTabHeader(tab.gameObject);
        tab.SetIcon(tabImage);

        TabPanel tabPanel = Instantiate(tabPrefab, container);

        tabs.Add(tab);
        tabsContainers.Add(tabPanel);

        // Index is the tab's position in both lists, e.g. the third tab added gets 2 and the names
        // Tab2.
        tab.Index = tabs.Count - 1;
        tab.gameObject.name = tabPanel.gameObject.name = $"Tab{tab.Index}";
        tab.OnTabClicked += OnTabChange;

        // Reapplying the current selection hides the new panel unless its index is the selected
        // one. Since selectedTab starts at 0, the first tab added ends up shown.
        SelectTab(selectedTab);

        return tab.Index;
    }

    // Getting a container by an index
    public Transform GetTabContainer(int index)
    {
        // Returns null when index is past the last panel.
        return tabsContainers.Count > index ? tabsContainers[index].Container : null;
    }

    // Tab header setup
    private void SetupTabHeader(GameObject tabHeader)
    {
        if (tabHeader == null)
        {
            return;
        }
    }

    // When a tab is changed
    private void OnTabChange(Tab tab)
    {
        // A header missing from the list gives -1, which clears the selection and hides every
        // panel.
        SelectTab(tabs.FindIndex(x => x == tab));
    }

    // Selection of a container
    private void SelectTab(int index)
    {
        if (selectedTab >= 0 && selectedTab < tabs.Count)
        {
            tabs[selectedTab].ActiveTab = false;
        }

        selectedTab = index;

        if (selectedTab >= 0 && selectedTab < tabs.Count)
        {
            tabs[index].ActiveTab = true;
        }

        // OnTabChanged fires with the requested index even when that index is out of range.
        if (OnTabChanged != null)
            OnTabChanged(index);
        tabsContainers.ForEach(x => x.SetActive(tabsContainers.IndexOf(x) == index));
    }

    private bool CheckIndexBounds(int index)
    {
        return index >= 0 && index < icons.Length;
    }
}
