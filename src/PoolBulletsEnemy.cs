public class PoolBulletsEnemy : PoolBullets<PoolBulletsEnemy> {
}
