/*
 * Checks game rules by calling them directly rather than through buttons: stat tables at fixed
 * indices, box overlap, star flags, player damage and death, gun reach, aim, cooldown and ammo,
 * and single zombie death. The Stat and Info calls are static and need no stage. The other tests
 * build one with Scene.Stage and call Manager or UnitZombie methods, then read labels, hp and
 * active flags.
 */
using UnityEngine;
using Xunit;
using static EnumList;

public class RuleTests : EngineTest
{
    [Fact]
    public void StatTablesMatchTheirWorkedExamples()
    {
        // Each assertion pins one table entry, so a changed entry fails only its own line.
        Assert.Equal(new Vector2(24, 32), Stat.GetGunPower(0, 7));
        Assert.Equal(new Vector2(6, 18), Stat.GetGunPower(1, 2));
        Assert.Equal(new Vector2(3, 12), Stat.GetGunPower(3, 2));
        Assert.Equal(new Vector2(34, 40), Stat.GetGunPower(5, 0));
        Assert.Equal(154, Stat.GetGunBulletCount(0, 9));
        Assert.Equal(22, Stat.GetGunBulletCount(1, 4));
        Assert.Equal(99, Stat.GetArmorHp(0, 3));
        Assert.Equal(21, Stat.GetArmorDef(0, 2));
        Assert.Equal(new Vector2(5, 8), Stat.GetHammerPower(0, 1));
        Assert.Equal(9, Stat.GetPrice(1, 5, 1, 0));
        Assert.Equal(20, Stat.GetPrice(4, 0, 0, 1));
        Assert.Equal(5, Stat.GetLvExp(2, 1, 3));
        Assert.Equal(9, Stat.GetLvExp(2, 1, 8));
        Assert.Equal(9, Stat.GetLvExp(4, 0, 0));
    }

    [Fact]
    public void BoxesTouchingDoNotOverlapAndStarBits()
    {
        // The first pair meets only along x 1 and does not count as a collision. The second pair
        // overlaps by 0.1 on both axes and does.
        Assert.False(Info.GetBoxColl(new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0), new Vector2(2, 1)));
        Assert.True(Info.GetBoxColl(new Vector2(0, 0), new Vector2(1, 1), new Vector2(0.9f, 0.9f), new Vector2(2, 2)));
        Assert.Equal(new[] { true, false, true }, Info.GetStar_bool(5));
    }

    [Fact]
    public void PlayerDamageLessDefAtLeastOneAndDeath()
    {
        Manager m = Scene.Stage();
        // Two hits leave "60 / 75" with play still running. A 1000 hit holds Hp at 0 rather than
        // below it, ends play and shows the death screen.
        m.Damage(3, DIR.Left);
        m.Damage(20, DIR.Left);
        Assert.Equal("60 / 75", m.sc_Ui_InGameInfo.Label_HpAmount.text);
        Assert.True(m.isGamePlay());
        m.Damage(1000, DIR.Left);
        Assert.Equal(0, m.sc_Player.Hp);
        Assert.False(m.isGamePlay());
        Assert.True(m.sc_YouDie.gameObject.activeSelf);
    }

    [Fact]
    public void GunMissesOtherFloorAndOutOfRange()
    {
        // One zombie is at x 4.5 on floor 0 and another is at (1, 1.5) on a higher floor. The
        // right shot still spends a bullet but hurts neither of them.
        Manager m = Scene.Stage(4.5f);
        Scene.Make<UnitZombie>(1, 1.5f);
        m.btn_GunAttack(DIR.Right);
        Assert.Equal("99 / 100", m.sc_Ui_InGameInfo.Label_BulletAmount[0].text);
        Assert.All(m.ZombieList, z => Assert.Equal(10, z.CurrentHp));
    }

    [Fact]
    public void AutoAimTurnsToNearestOnPlayersFloor()
    {
        // The zombie at x 0.5 is nearer in x but stands at y 1.5. Aiming with DIR.None must turn
        // left to the zombie at -1.8 on the player's own floor.
        Manager m = Scene.Stage(-1.8f);
        Scene.Make<UnitZombie>(0.5f, 1.5f);
        m.btn_GunAttack(DIR.None);
        Assert.True(m.ZombieList[0].CurrentHp < 10);
    }

    [Fact]
    public void GunWaitsItsCooldownAndDoesNotFireEmpty()
    {
        // The zombie at x 20 is out of reach, so only the counter changes. Two shots in the same
        // frame spend one bullet, 120 cooldown-length frames drain 100 bullets to "0 / 100", and
        // the empty gun then leaves a zombie at x 1 at 10 hp.
        Manager m = Scene.Stage(20);
        UILabel label = m.sc_Ui_InGameInfo.Label_BulletAmount[0];
        m.btn_GunAttack(DIR.Right);
        m.btn_GunAttack(DIR.Right);
        Assert.Equal("99 / 100", label.text);
        for (int i = 0; i < 120; i++)
        {
            Host.Frame(Stat.GetGunSpeed(0) + 0.01f);
            m.btn_GunAttack(DIR.Right);
        }
        Assert.Equal("0 / 100", label.text);
        m.ZombieList[0].Tm.position = new Vector3(1, 0, 0);
        Host.Frame(0.2f);
        m.btn_GunAttack(DIR.Right);
        Assert.Equal(10, m.ZombieList[0].CurrentHp);
    }

    [Fact]
    public void DeadZombieTakesNoDamageAndDiesOnce()
    {
        // The death event is counted. The later damage and Kill leave hp at 0 and must not raise
        // the count above 1.
        Manager m = Scene.Stage(1);
        UnitZombie z = m.ZombieList[0];
        int deaths = 0;
        z.Event_AddDeath(() => deaths++);
        z.Damage(20, DIR.Left, 0);
        z.Damage(5, DIR.Left, 0);
        z.Kill();
        Assert.Equal(0, z.CurrentHp);
        Assert.Equal(1, deaths);
        Assert.False(z.gameObject.activeSelf);
    }
}
