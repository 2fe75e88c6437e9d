using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Velnotia;

/// <summary>
/// The feed mini-game on the meat shown in feed mode: holding the meat eats it, firing OnEat every
/// frame. A finished piece spends one meat and feeds the current cub.
/// </summary>
public class FeedController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public static FeedController Instance;

    public Action OnEat;

    public Image meatImage;
    /// <summary>
    /// The whole piece first, then the bitten stages.
    /// </summary>
    public Sprite[] meatSprites;
    /// <summary>
    /// Seconds of holding to eat one piece.
    /// </summary>
    public float eatTime = 1.5f;

    private bool _eating;
    private float _eaten;

    void Awake()
    {
        Instance = this;
    }

    public void InitMeatSprite()
    {
        _eaten = 0f;
        SetMeatSprite(0);
    }

    void SetMeatSprite(int stage)
    {
        if (meatImage != null && stage < meatSprites.Length)
        {
            meatImage.sprite = meatSprites[stage];
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (RpgData.MeatCount <= 0)
        {
            if (OutOfFoodUIController.I != null)
            {
                OutOfFoodUIController.I.Open();
            }
            return;
        }

        _eating = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _eating = false;
    }

    void OnDisable()
    {
        _eating = false;
    }

    void Update()
    {
        if (!_eating)
        {
            return;
        }

        if (OnEat != null)
        {
            OnEat();
        }

        _eaten += Time.deltaTime;
        SetMeatSprite((int)(_eaten / eatTime * meatSprites.Length));

        if (_eaten >= eatTime)
        {
            _eating = false;
            RpgData.AddMeat(-1);
            CubSystem.FeedCurrentCub();
            InitMeatSprite();
        }
    }
}
