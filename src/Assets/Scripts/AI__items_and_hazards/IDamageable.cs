// Something the player's attack can hurt.
public interface IDamageable
{
    void Damage(int amount);
}
