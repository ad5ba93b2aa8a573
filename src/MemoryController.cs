using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The memory game: each face sprite lies on two of the cards. Two equal faces in a turn stay up;
/// two different ones turn back and count a miss. All pairs found wins, maxMisses misses lose.
/// </summary>
public class MemoryController : MonoBehaviour
{
    [Serializable]
    public class MemoryWinEvent : UnityEvent<int> { }

    public MemoryCardController[] cards;
    public Sprite[] faceSprites;
    public int maxMisses = 3;

    public UnityEvent onStart = new UnityEvent();
    public MemoryWinEvent onWin = new MemoryWinEvent();
    public UnityEvent onLose = new UnityEvent();

    private const int pointsPerPair = 100;
    private const int pointsPerMiss = 10;

    private MemoryCardController firstCard;
    private int pairs;
    private int misses;

    void Awake()
    {
        foreach (MemoryCardController card in cards)
        {
            card.onFlip.AddListener(Card_OnFlip);
        }
    }

    /// <summary>
    /// Deals the pairs shuffled, turns every card face down and starts counting anew.
    /// </summary>
    public void Restart()
    {
        List<Sprite> deck = new List<Sprite>();

        foreach (Sprite sprite in faceSprites)
        {
            deck.Add(sprite);
            deck.Add(sprite);
        }

        for (int i = 0; i < cards.Length; ++i)
        {
            int j = UnityEngine.Random.Range(i, deck.Count);
            Sprite face = deck[j];
            deck[j] = deck[i];
            deck[i] = face;

            cards[i].ResetCard();
            cards[i].faceSprite = face;
        }

        firstCard = null;
        pairs = 0;
        misses = 0;

        onStart.Invoke();
    }

    void Card_OnFlip(MemoryCardController card)
    {
        // The first card of a turn waits for the second.
        if (firstCard == null)
        {
            firstCard = card;
            return;
        }

        if (firstCard.faceSprite == card.faceSprite)
        {
            firstCard.interactable = false;
            card.interactable = false;
            pairs++;
        }
        else
        {
            firstCard.DelayedUnflip();
            card.DelayedUnflip();
            misses++;
        }

        firstCard = null;

        if (pairs == cards.Length / 2)
        {
            // Fewer misses give more points.
            onWin.Invoke(Mathf.Max(0, pairs * pointsPerPair - misses * pointsPerMiss));
        }
        else if (misses >= maxMisses)
        {
            onLose.Invoke();
        }
    }
}
