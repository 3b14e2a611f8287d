/*
 * Spins a menu button's cube about its y axis and keeps its four icon faces cycling through the
 * social items held by the current MenuController. Start-up fills all four faces in turn. Each
 * time the spin crosses a 90-degree boundary, the next face in the rotation gets the next item.
 * Both the face index and the item index wrap, so any number of items cycles endlessly. Releasing
 * the button opens the social popup.
 */
using System;
using UnityEngine;

public class SocialCube : ButtonBase {

    private SocialCubeItem[] items;
    private SpriteRenderer[] iconRenderers;
    private Transform cubeTransform;

    [SerializeField]
    private float rotationSpeed = 1;

    [SerializeField]
    private bool useUnselectedSprite = true;

    private float currentRotation;
    private int lastAngle = 0;
    /// <summary>
    /// Item cursor. GetNextItem advances it before reading, so the first item shown is items[1]
    /// when there is more than one.
    /// </summary>
    private int nextIndex;
    /// <summary>
    /// Face cursor, advanced before each swap, so the faces replaced during the spin go Icon_2,
    /// Icon_3, Icon_0, Icon_1.
    /// </summary>
    private int nextRendererIndex = 1;

    protected override void OnButtonStart()
    {
        cubeTransform = transform.GetChild(0).transform;

        currentRotation = 0;
        lastAngle = 0;
        items = GetAllSocialItems();
        iconRenderers = new SpriteRenderer[4];
        for (int i = 0; i < 4; i++)
        {
            iconRenderers[i] = transform.FindChild("RotationHolder/Icon_" + i).GetComponent<SpriteRenderer>();
        }

        for (int i = 0; i < iconRenderers.Length; i++)
        {
            UpdateIconRenderer(i);
        }
    }

    protected override void OnButtonUpdate()
    {
        if ((int)currentRotation < 360)
        {
            // Scaled so rotationSpeed is in degrees per sixtieth of a second: at 60 fps with speed
            // 1 the cube turns one degree per frame.
            currentRotation += rotationSpeed * Time.deltaTime * 60f;

            cubeTransform.rotation = Quaternion.Euler(new Vector3(0, currentRotation, 0));

            if ((int)currentRotation / 90 != lastAngle / 90)
            {
                lastAngle = (int)currentRotation / 90 * 90;

                // Reaching 360 only records the angle. The next frame resets the rotation to 0,
                // and the step after that compares 0 with 360 / 90 = 4, so the swap for this
                // boundary happens then instead.
                if (lastAngle != 360)
                {
                    IncrementRendererIndex();
                    UpdateIconRenderer();
                }
            }
        }
        else
        {
            currentRotation = 0;
        }
    }


    protected override void OnButtonUp()
    {
        MenuControllerParent.currentMenuController.ShowPopup(MenuControllerParent.MenuPopup.SOCIAL, true);
    }

    private void IncrementRendererIndex()
    {
        nextRendererIndex++;
        if (nextRendererIndex > iconRenderers.Length - 1)
        {
            nextRendererIndex = 0;
        }
    }

    private void UpdateIconRenderer()
    {
        iconRenderers[nextRendererIndex].sprite = useUnselectedSprite ? GetNextItem().unselectedIcon : GetNextItem().selectedIcon;
    }

    private void UpdateIconRenderer(int index)
    {
        iconRenderers[index].sprite = useUnselectedSprite ? GetNextItem().unselectedIcon : GetNextItem().selectedIcon;
    }

    private SocialCubeItem GetNextItem()
    {
        nextIndex++;
        if (nextIndex > items.Length - 1)
            nextIndex = 0;
        return items[nextIndex];
    }

    public static SocialCubeItem[] GetAllSocialItems()
    {
        if (MenuControllerParent.currentMenuController is MenuController)
        {
            MenuController mc = (MenuController)MenuControllerParent.currentMenuController;
            return mc.socialCubeItems;
        }
        return null;
    }

    [Serializable]
    public class SocialCubeItem
    {
        public String id;
        public String url;
        public Sprite selectedIcon;
        public Sprite unselectedIcon;
    }
}
