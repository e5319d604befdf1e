public class PoolBulletsPlayer : PoolBullets<PoolBulletsPlayer> {
}
