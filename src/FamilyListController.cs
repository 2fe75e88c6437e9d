/*
 * Keeps a UI list of cub views in step with CubSystem. On enable it rebuilds the list from every
 * cub id and subscribes, so an added cub is appended as one view and a released cub triggers a
 * full rebuild; the subscriptions are dropped on disable. Each view's bars are filled from its
 * CubData, and a cub at full progress makes the family button pulse.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FamilyListController : MonoBehaviour
{
    public GameObject viewPrefab;
    public ContentSizeFitter list;
    public bool isTestMode;
    public GameObject ShowListBtn;

    List<FamilyItemView> cubViews = new List<FamilyItemView>();

    private void ClearList()
    {
        foreach (var cubView in cubViews)
        {
            Destroy(cubView.gameObject);
        }

        cubViews.Clear();
    }


    void Awake()
    {
        // CubSystem is initialised in Awake, before OnEnable reads cub ids from it.
        CubSystem.Init();
    }

    private void FillList()
    {
        ClearList();
        int[] cubIds = CubSystem.GetCubIds();
        foreach (var cubId in cubIds)
        {
            var cubData = CubSystem.GetCubeById(cubId);
            AddCubToList(cubData);
        }
    }


    public void AddCub(string cubName)
    {
       CubSystem.AddCub(cubName);
    }
    
    public void AddCubToList(CubData data)
    {


        // The id is written to the prefab first, so the copy starts with it; SetViewFromData sets
        // it again.
        viewPrefab.GetComponent<FamilyItemView>().memberId = data.id;

        GameObject go = Instantiate(viewPrefab);

        FamilyItemView memberView = go.GetComponent<FamilyItemView>();
        RectTransform rect = go.GetComponent<RectTransform>();
        rect.SetParent(list.GetComponent<RectTransform>());
        // SetParent keeps the world transform, which can change the scale under the canvas; this
        // resets it to 1.
        rect.transform.localScale = Vector3.one;
        
        SetViewFromData(memberView, data);
        
        cubViews.Add(memberView);
    }

    void SetViewFromData(FamilyItemView view, CubData data)
    {

        view.memberName.text = data.cubName;
        view.memberId = data.id;
        view.generalProgressBar.SetProgress(data.progress);
        view.hungerBar.SetProgress(data.hungerLevel);
        view.happinessBar.SetProgress(data.joyLevel);
        view.healthBar.SetProgress(data.health);

        NotifyUI(data.progress);
    }

    void OnEnable()
    {
        UpdateData();
        CubSystem.OnCubAdded += AddCubToList;
        CubSystem.OnCubReleased += UpdateData;
    }


    void OnDisable()
    {
        CubSystem.OnCubAdded -= AddCubToList;
        CubSystem.OnCubReleased -= UpdateData;
    }

    private void UpdateData()
    {
        FillList();
    }

    void NotifyUI(float progress)
    {
        // Only exactly 1 pulses; nothing here stops the pulse.
        if (progress == 1)
        {
            CanvasController.Instance.PulseFamilyBtn(true);
        }
    }
}
