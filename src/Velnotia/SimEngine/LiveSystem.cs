using System;
using UnityEngine;

namespace Velnotia.SimEngine
{
    /// <summary>
    /// Health of a creature or the player. The maximum is GetMaxHealth (Stats.maxHealth unless a
    /// subclass adds to it), and health starts full on first use, so stats changed before then
    /// still count. onDied is raised once; after death nothing heals or hurts any more.
    /// </summary>
    public class LiveSystem : MonoBehaviour
    {
        public Action onDied;
        public Action onHealthChanged;

        private int _health;
        private bool _isHealthSet;
        private bool _isDead;

        public int CurrentHealth
        {
            get
            {
                if (!_isHealthSet)
                {
                    _health = GetMaxHealth();
                    _isHealthSet = true;
                }
                return _health;
            }
        }

        public int MaxHealth
        {
            get { return GetMaxHealth(); }
        }

        public virtual int GetMaxHealth()
        {
            return GetComponent<Stats>().maxHealth;
        }

        /// <summary>
        /// Health as a fraction of the maximum, e.g. 30 of 60 gives 0.5.
        /// </summary>
        public float getHealthLevel()
        {
            return (float)CurrentHealth / MaxHealth;
        }

        public bool isDead()
        {
            return _isDead;
        }

        public bool FullHealth()
        {
            return CurrentHealth >= MaxHealth;
        }

        public void takeDamage(int damage)
        {
            if (_isDead)
                return;
            SetHealth(CurrentHealth - damage);
        }

        public void decHealth(int amount)
        {
            takeDamage(amount);
        }

        public void incHealth(int amount)
        {
            if (_isDead)
                return;
            SetHealth(Mathf.Min(CurrentHealth + amount, MaxHealth));
        }

        public void RestoreHealth()
        {
            if (_isDead)
                return;
            SetHealth(MaxHealth);
        }

        private void SetHealth(int health)
        {
            _health = Mathf.Max(health, 0);
            _isHealthSet = true;
            if (onHealthChanged != null)
                onHealthChanged();

            if (_health == 0)
            {
                _isDead = true;
                if (onDied != null)
                    onDied();
            }
        }
    }
}
