/*
 * Keeps one participant's skill effects in a linked list in the order they were added and reports
 * which are active. Effect instances come from a shared pool and go back to it whenever they fail,
 * are discarded, are merged by refresh or are removed. Apply, Fail, Refresh and Discard finish
 * through continuations that raise the matching event, run the caller's callback and then release
 * the instance. Exceptions thrown by event handlers and callbacks are swallowed. Setup must run
 * before any query because it creates the list, and the turn hooks tick effects and remove expired
 * ones.
 */
using BridaFen.DiagnosticModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BridaFen.Robocon.Domain.Battle.Skills
{
    public partial class SkillEffectManager : BattleParticipantComponentBase, IInspectable, IBattleParticipantComponent, ISkillEffectManager
    {
        /// <summary>
        /// Every instance taken from this pool is handed back through DisposeEffect or the catch in
        /// CreateEffect.
        /// </summary>
        private readonly ISkillEffectPool _effectPool;

        public SkillEffectManager(ISkillEffectPool effectPool)
        {
            _effectPool = effectPool;
        }

        public event Action<ISkillEffect> SkillEffectApplied = delegate { };
        public event Action<ISkillEffect> SkillEffectFailed = delegate { };
        public event Action<ISkillEffect> SkillEffectRefreshed = delegate { };
        public event Action<ISkillEffect> SkillEffectDiscarded = delegate { };
        public event Action<ISkillEffect> SkillEffectCountered = delegate { };
        public event Action<ISkillEffect> SkillEffectRemoved = delegate { };

        public bool isVerbose;

        private IBattleParticipant _participant;

        /// <summary>
        /// Oldest first, since new effects are appended with AddLast.
        /// </summary>
        private LinkedList<ISkillEffect> _effects;
        public IEnumerable<ISkillEffect> Effects => _effects;

        private LinkedList<KeyValuePair<System.Collections.IEnumerator, Action>> _activeOperations;

        public override void Setup(IBattleParticipant participant)
        {
            Setup(participant, null);
        }

        public void Setup(IBattleParticipant participant, IEnumerable<ISkillEffect> effects)
        {
            try
            {
                // A null participant is rejected before any state is changed.
                if (participant == null)
                    throw new System.InvalidOperationException();

                _participant = participant;
                _effects = new LinkedList<ISkillEffect>();

                if (effects != null)
                    foreach (var e in effects)
                    {
                        // Each given effect is copied into a fresh pooled instance of the same
                        // archetype; an instance whose Copy throws is released and skipped, so the
                        // copy can hold fewer effects than given.
                        var item = _effectPool.Take(e.Archetype);
                        try
                        {
                            item.Copy(e, participant.Simulation);
                        }
                        catch
                        {
                            DisposeEffect(item);
                            continue;
                        }
                        _effects.AddLast(item);
                    }
            }
            finally { }
        }

        public override void Teardown()
        {
            Clear();
        }

        public IEnumerable<ISkillEffect> ActiveEffects
            => _effects.Where(e => !e.IsExpired);

        public IEnumerable<ISkillEffect> GetMostRecentActiveEffects(int n)
        {
            if (n <= 0) return new ISkillEffect[0];
            // Skips all but the last n active effects, e.g. 5 active and n = 2 skip 3 and give the
            // two newest; n above the count skips none.
            return ActiveEffects.Skip(Math.Max(0, ActiveEffects.Count() - n));
        }

        public int CountActive()
            => _effects.Count(e => !e.IsExpired);

        public int CountActive<T>() where T : ISkillEffect
            => _effects.Count(e => !e.IsExpired && e is T);

        /// <summary>
        /// Any shared bit matches, so Stun | Silence counts effects carrying either flag.
        /// </summary>
        public int CountActive(SkillEffectFlags type)
            => _effects.Count(e => !e.IsExpired && (e.Flags & type) != 0);

        public bool IsAnyActive()
            => _effects.Any(e => !e.IsExpired);

        public bool IsAnyActive<T>() where T : ISkillEffect
            => _effects.Any(e => !e.IsExpired && e is T);

        public bool IsAnyActive(SkillEffectFlags type)
            => _effects.Any(e => !e.IsExpired && (e.Flags & type) != 0);

        public void AddRange(IBattleParticipant source, IEnumerable<ISkillEffect> archetypes, HitInfo hitInfo, Action callback = null)
        {
            Action<ISkillEffect, Action> action = (archetype, cb) => Add(source, archetype, hitInfo, cb);
            // Each archetype goes to Add with the same source and hitInfo, and
            // CallbackHelper.ChainCallbacks links their callbacks with the final one.
            CallbackHelper.ChainCallbacks(archetypes, action, callback);
        }

        private void ApplySkillEffect(ISkillEffect item, HitInfo hitInfo, Action callback)
        {
            var result = item.Apply(hitInfo, () =>
            {
                // The effect joins the list only after Apply completes, and Applied fires before
                // any removal.
                var node = _effects.AddLast(item);

                try
                {
                    SkillEffectApplied(item);
                }
                catch (Exception) { }

                // An effect that expires during Apply is removed at once, so it raises Applied and
                // then Removed.
                if (item.IsExpired)
                {
                    Remove(node);
                }

                try
                {
                    callback?.Invoke();
                }
                catch (Exception) { }
            });

            // A false result sends the effect down the failure path, where it is released without
            // ever joining the list.
            if (!result)
            {
                FailSkillEffect(item, callback);
            }
        }

        private void FailSkillEffect(ISkillEffect item, Action callback)
        {
            try
            {
                // Failed fires, then the callback runs, and only then is the instance released.
                item.Fail(() =>
                {
                    try
                    {
                        SkillEffectFailed(item);
                    }
                    catch (Exception) { }

                    try
                    {
                        callback?.Invoke();
                    }
                    catch (Exception) { }


                    DisposeEffect(item);
                });
            }
            catch
            {
                // When Fail throws synchronously, the instance is still released and the exception
                // propagates.
                DisposeEffect(item);
                throw;
            }
        }

        private void RefreshSkillEffect(ISkillEffect previous, ISkillEffect item, Action callback)
        {
            try
            {
                // The existing effect absorbs the new instance, which is released after the
                // callback; the existing one stays in the list unless it has expired.
                previous.Refresh(item, () =>
                {
                    if (previous.IsExpired)
                    {
                        Remove(previous);
                    }

                    try
                    {
                        SkillEffectRefreshed(previous);
                    }
                    catch (Exception) { }

                    try
                    {
                        callback?.Invoke();
                    }
                    catch (Exception) { }


                    DisposeEffect(item);
                });
            }
            catch
            {
                DisposeEffect(item);
                throw;
            }
        }

        private void DiscardSkillEffect(ISkillEffect item, ISkillEffect other, HitInfo hitInfo, Action callback)
        {
            try
            {
                // The incoming effect is dropped in favour of other and released after its event
                // and callback, never joining the list.
                item.Discard(other, hitInfo, () =>
                {
                    try
                    {
                        SkillEffectDiscarded(item);
                    }
                    catch (Exception) { }

                    try
                    {
                        callback?.Invoke();
                    }
                    catch (Exception) { }

                    DisposeEffect(item);
                });
            }
            catch
            {
                DisposeEffect(item);
                throw;
            }
        }

        public void RemoveAll(Func<ISkillEffect, bool> predicate)
        {
            var node = _effects.First;
            while (node != null)
            {
                // Next is read before Remove unlinks the node; a null predicate removes every
                // effect.
                var next = node.Next;

                if (predicate == null || predicate(node.Value))
                {
                    Remove(node);
                }

                node = next;
            }
        }

        public void Remove(ISkillEffect effect)
        {
            // Find does a linear search; an effect not in the list makes this a no-op.
            var node = _effects.Find(effect);

            if (node == null)
                return;

            Remove(node);
        }

        private void Remove(LinkedListNode<ISkillEffect> effect)
        {
            try
            {
                // The node is unlinked first so the effect is gone from queries while its own
                // Remove and the Removed event run.
                _effects.Remove(effect);

                try
                {
                    effect.Value.Remove();

                    try
                    {
                        SkillEffectRemoved(effect.Value);
                    }
                    catch (Exception) { }
                }
                finally
                {
                    // The instance is released even if effect.Value.Remove throws, and that
                    // exception still propagates.
                    DisposeEffect(effect.Value);
                }
            }
            finally { }
        }

        public override void OnTurnBegan()
        {
            if (_effects.Count <= 0)
                return;

            var node = _effects.First;
            while (node != null)
            {
                var next = node.Next;

                if (!node.Value.IsExpired)
                {
                    // Only unexpired effects are ticked, but expiry is checked again afterwards,
                    // so an effect that expires during this tick is removed in the same pass.
                    node.Value.OnTurnBegan();
                }

                if (node.Value.IsExpired)
                {
                    Remove(node.Value);
                }

                node = next;
            }
        }

        public override void OnTurnEnded()
        {
            if (_effects.Count <= 0)
                return;

            var node = _effects.First;
            while (node != null)
            {
                var next = node.Next;

                if (!node.Value.IsExpired)
                {
                    node.Value.OnTurnEnded();
                }

                if (node.Value.IsExpired)
                {
                    Remove(node.Value);
                }

                node = next;
            }
        }

        public override void OnDeath(Action callback)
        {
            // Clear runs before the caller's callback.
            Clear();
            callback?.Invoke();
        }

        private ISkillEffect CreateEffect(ISkillEffect archetype, IBattleParticipant source)
        {
            try
            {
                var item = _effectPool.Take(archetype);

                try
                {
                    // The effect is bound to this manager's participant as target and to the given
                    // source.
                    item.Setup(_participant.Simulation, source, _participant);
                    return item;
                }
                catch
                {
                    // When Setup throws, the instance is disposed, returned to the pool even if
                    // Dispose throws, and the exception is rethrown.
                    try
                    {
                        item.Dispose();
                    }
                    finally
                    {
                        _effectPool.Return(item);
                    }

                    throw;
                }
            }
            finally { }
        }

        private void DisposeEffect(ISkillEffect item)
        {
            try
            {
                item.Dispose();
            }
            finally
            {
                // Return sits in finally so the pool gets the instance back even if Dispose
                // throws.
                _effectPool.Return(item);
            }
        }
    }
}
