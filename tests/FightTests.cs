// Fights and the AIScript rules they rest on: chase within range, give up and heal, stop when the player dies.
using UnityEngine;
using Xunit;

public class FightTests : GameTest
{
    /// <summary>
    /// Index into LanguageScript.dynamicTexts for the language in use.
    /// </summary>
    static int Lang => Managers.windowManager.windowSettings.curLanguage;

    static AIScript Animal(string name)
    {
        return GameObject.Find(name).GetComponent<AIScript>();
    }

    static string State(AIScript ai)
    {
        return Field<object>(ai, "state").ToString();
    }

    static bool EnemyBarShown => Managers.windowManager.enemyHealthBarObj.activeSelf;

    // Plays and waits for the animals to come in and the attack to be ready.
    void PlayAndWait()
    {
        Play();
        Wait(1);
    }

    // Stands 2 m before the animal, facing it (the squirrel faces +z).
    static void FaceFrom2m(AIScript ai)
    {
        Teleport(ai.transform.position - new Vector3(0, 0, 2));
    }

    [Fact]
    public void AttackHitsTheAnimalInFrontWhichBitesBackDiesForExpAndComesBack()
    {
        PlayAndWait();
        AIScript enemy = Animal("EnemySquirrel");   // 50 health, bites for 5, 20 exp
        // Short enough for the animal to come back within the six-second wait below.
        enemy.respawnInterval = 1;
        FaceFrom2m(enemy);
        GameHost.Click("WindowGame.AttackButton");
        // One hit takes 10: 50 to 40.
        Assert.Equal(40, enemy.curHealth);
        Assert.True(enemy.aggressionEnable);
        // Just over a second between hits so each attack lands.
        Wait(1.05f);
        var screen = GameHost.Screen();
        Assert.Contains("text   WindowGame/EnemyBar/EnemyName: " + LanguageScript.dynamicTexts[Lang, 6 + (int)AIid.SQUIRREL], screen);
        // 40 of 50 health is 0.80.
        Assert.Contains("fill   WindowGame/EnemyBar/EnemyHealthBar: 0.80", screen);

        // Four more hits of 10 take the last 40.
        for (int i = 0; i < 4; i++)
        {
            GameHost.Click("WindowGame.AttackButton");
            Wait(1.05f);
        }
        Assert.Equal(0, enemy.curHealth);
        Assert.Equal("DIE", State(enemy));
        // Exp started at 0, so it holds just the kill's reward.
        Assert.Equal(enemy.expGain, Player.curExp);
        // The player starts at 50 health.
        Assert.True(Player.curHealth < 50, "the animal did not bite");
        Assert.False(EnemyBarShown);
        GameHost.Click("WindowGame.AttackButton");   // nothing left to hit
        // A dead animal gives no more exp.
        Assert.Equal(enemy.expGain, Player.curExp);

        // Past respawnInterval, the animal is back at full health with its collider on.
        Wait(6);
        Assert.Equal("WALKING", State(enemy));
        Assert.Equal(enemy.maxHealth, enemy.curHealth);
        Assert.True(enemy.GetComponent<BoxCollider>().enabled);
        AssertNoExceptions();
    }

    // An aggressive animal (the snake, 6 m) notices the squirrel, warns, runs up and bites; the skin that calms
    // beasts (beastAggressionEnabled off) keeps it still.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AggressiveAnimalChasesAndBitesWithinItsRange(bool beastsAggressive)
    {
        Play();
        Player.beastAggressionEnabled = beastsAggressive;
        AIScript snake = Animal("Snake");
        Vector3 home = snake.transform.position;
        // 5 m off: inside the snake's 6 m range.
        Teleport(home + new Vector3(5, 0, 0));
        Wait(2);
        // The aggression warning shows only when the snake takes notice.
        Assert.Equal(beastsAggressive, Managers.windowManager.windowGame.aggroText.transform.parent.gameObject.activeSelf);
        Wait(3);
        if (beastsAggressive)
        {
            Assert.True(Vector3.Distance(home, snake.transform.position) > 1, "the snake did not run up");
            Assert.Equal("ATTACK", State(snake));
            Assert.True(Player.curHealth < 50, "the snake did not bite");
        }
        else
        {
            Assert.Equal(home, snake.transform.position);
            // Calmed, the snake never moved and the player keeps the 50 health it started with.
            Assert.Equal(50, Player.curHealth);
        }
        AssertNoExceptions();
    }

    // A hit animal gives up when the squirrel gets away (past aggressionOffRange) or dies: it heals and walks again.
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnimalGivesUpAndHealsWhenThePlayerEscapesOrDies(bool dies)
    {
        PlayAndWait();
        AIScript enemy = Animal("EnemySquirrel");
        FaceFrom2m(enemy);
        GameHost.Click("WindowGame.AttackButton");
        Assert.Equal(40, enemy.curHealth);
        if (dies)
        {
            // One bite kills the player.
            Player.curHealth = 1;
        }
        else
        {
            // 50 m back: past aggressionOffRange.
            Teleport(enemy.transform.position + new Vector3(0, 0, -50));
        }
        Wait(5);
        Assert.Equal(dies, Player.isDead);
        Assert.Equal("WALKING", State(enemy));
        Assert.Equal(enemy.maxHealth, enemy.curHealth);
        Assert.False(enemy.aggressionEnable);
        // Giving up hides the enemy's health bar.
        Assert.False(EnemyBarShown);
        AssertNoExceptions();
    }
}
