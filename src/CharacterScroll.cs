using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScroll : MonoBehaviour
{

    public Camera mainCamera;
    public static CharacterScroll controller;

    private Transform characterList;
    private int characterCount;

    [Header("Itens de Interface")] public GameObject charSpecs;

    public Text charName;
    public Text weaponPowerTitle;
    public Text weaponRangeTitle;
    public Text lifeCountTitle;
    public Text weaponPower;
    public Text weaponRange;
    public Text lifeCount;

    public Image weaponPowerIcon;
    public Image weaponRangeIcon;
    public Image lifeCountIcon;

    private Vector3 currentPosition;
    private Vector3 nextPosition;

    private Vector2 startPos;
    private Vector2 endPos;
    private Vector2 direction;

    private bool directionChosen;

    [Header("Listagem")]

    //current char number based on the PlayerPrefs 'chosenChar'
    public int currentChar;

    //list the numbers of the 'CharDetails' script of each character on the list
    public List<int> charNumbers;

    //lists the pre-defined position of each character on the list on the scene view
    public List<Vector3> charPositions;

    private Vector3 firstCharPosition;

    private int nextCharNumber;

    private Vector3 newPosition;

    private float speed = 10;

    private float backgroundChangeDelay;

    private Color UIcolor;

    public bool canScroll = true;

    private void Awake()
    {
        controller = this;
    }

    // Use this for initialization
    void Start()
    {
        //to make the crossfadealpha works
        Time.timeScale = 1;

        characterList = transform.GetChild(0);
        characterCount = characterList.childCount;

        for (int i = 0; i < characterCount; i++)
        {
            // Every child of the first child must have a CharDetails component, in display order.
            charNumbers.Add(characterList.GetChild(i).GetComponent<CharDetails>().number);
            charPositions.Add(characterList.GetChild(i).transform.position);
        }

        //current character number is the PlayerPrefs 'chosenChar'
        int thisCharNumber = PlayerPrefs.GetInt("chosenChar");

        // If no character matches the saved number, firstCharPosition stays at zero and the list
        // is not shifted.
        for (int i = 0; i < charNumbers.Count; i++)
        {
            if (charNumbers[i] == thisCharNumber)
            {
                firstCharPosition = charPositions[i];
                nextCharNumber = i;
            }
        }

        // The list is shifted by the negative of the chosen character's position so that character
        // sits at the origin in view.
        characterList.position = -firstCharPosition;
        currentChar = thisCharNumber;
        currentPosition = characterList.position;

        RefreshUI();
    }
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            StartCoroutine(MoveScroll(Vector3.left, 3));
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            StartCoroutine(MoveScroll(Vector3.right, 3));
        }

        //touch controls
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    startPos = touch.position;
                    direction = Vector2.zero;
                    directionChosen = false;
                    break;
                case TouchPhase.Moved:
                    endPos = touch.position;
                    direction = endPos - startPos;
                    break;
                case TouchPhase.Ended:
                    directionChosen = true;
                    break;
            }

            // A tap, with no movement along x, scrolls nothing.
            if (directionChosen && direction.x != 0)
            {
                // Swiping left moves to the next character, the opposite of the A key.
                if (direction.x < 0)
                {
                    StartCoroutine(MoveScroll(Vector3.right, 3));
                }
                else
                {
                    StartCoroutine(MoveScroll(Vector3.left, 3));
                }
            }
        }
    }

    IEnumerator MoveScroll(Vector3 scrollDirection, int level = 3)
    {
        if (canScroll)
        {
            // At either end of the list neither branch runs, so nextCharNumber keeps the index of the
            // character shown (set in Start or by the last move) and that character stays.
            if (scrollDirection.x < 0 && currentChar > 0)
            {
                nextCharNumber = currentChar - 1;
            }
            else if (scrollDirection.x > 0 && currentChar < characterCount - 1)
            {
                nextCharNumber = currentChar + 1;
            }

            // nextCharNumber is an index into the lists, but currentChar is then set from
            // charNumbers, so the bounds checks above compare a CharDetails number against list
            // positions; both agree only while the numbers match the child order.
            currentChar = charNumbers[nextCharNumber];
            newPosition = -charPositions[nextCharNumber];

            RefreshUI();

            // Loops until the exact target is reached; MoveTowards never overshoots, so this ends
            // once the remaining distance fits in one frame's step.
            while (characterList.position != newPosition)
            {
                characterList.position = Vector3.MoveTowards(characterList.position, newPosition, speed * Time.deltaTime);
                yield return 0;
            }
            currentPosition = newPosition;
        }
    }

    IEnumerator ChangeBackgroundColor(Color newColor)
    {
        while (mainCamera.backgroundColor != newColor)
        {
            // A fade to a character no longer shown gives way to the newer one.
            if (newColor != CharDetails.color[currentChar])
            {
                yield break;
            }
            // The lerp factor grows each frame (about 3 per second) instead of staying fixed, so
            // after roughly a third of a second it reaches 1 and the colours become equal, ending
            // the loop.
            backgroundChangeDelay += 3 * Time.deltaTime;
            mainCamera.backgroundColor = Color.Lerp(mainCamera.backgroundColor, newColor, backgroundChangeDelay);
            yield return 0;
        }
        // Reset here because the field is shared; a second call started before this one finishes
        // adds to the same factor.
        backgroundChangeDelay = 0;
        mainCamera.backgroundColor = newColor;
    }

    void RefreshUI()
    {
        // Each refresh starts a new colour coroutine; an earlier one still running stops once its
        // character is no longer shown.
        StartCoroutine(ChangeBackgroundColor(CharDetails.color[currentChar]));

        charSpecs.GetComponent<Animation>().Play();

        charName.text = LanguageDictionary.stringList[CharDetails.name[currentChar]];
        weaponPower.text = CharDetails.weaponPower[currentChar].ToString();
        weaponRange.text = CharDetails.weaponRange[currentChar].ToString();
        lifeCount.text = CharDetails.initialLifeCount[currentChar].ToString();

        //UI: light color if the character has the dark background and vice-versa
        if (CharDetails.hasDarkUI[currentChar])
        {
            UIcolor = Color.white;
        }
        else
        {
            UIcolor = CharDetails.darkUI;
        }

        charName.color = UIcolor;
        weaponPower.color = UIcolor;
        weaponRange.color = UIcolor;
        lifeCount.color = UIcolor;

        weaponPowerTitle.color = UIcolor;
        weaponRangeTitle.color = UIcolor;
        lifeCountTitle.color = UIcolor;

        weaponPowerIcon.color = UIcolor;
        weaponRangeIcon.color = UIcolor;
        lifeCountIcon.color = UIcolor;
    }

}
