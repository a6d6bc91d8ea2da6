/*
 * Holds a hexagonal battle grid: cell layouts are turned into a path-finding graph whose nodes
 * carry each cell's terrain type and current occupant, and a dictionary maps each participant to
 * its cell. Adding, removing, moving or relocating a participant updates both the node's occupant
 * and the dictionary, bumps a version counter and then raises the matching event. Path queries
 * build a shortest-path tree for one participant and start cell, cache it against that version,
 * and stamp the returned path with it. MoveParticipant rejects any path whose stamp is older than
 * the current version. Line-of-sight, area and pattern helpers read the same occupancy and terrain
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BridaFen.PathFinding;
using BridaFen.PathFinding.AStar;
using BridaFen.Robocon.Domain.Battle.ATB.Internal;
using BridaFen.Robocon.Domain.Battle.Skills;
using BridaFen.Robocon.Domain.Stats;
using UnityEngine;

namespace BridaFen.Robocon.Domain.Battle.ATB
{
    public class HexGrid : IGrid
    {
        /// <summary>
        /// Step table read only through GetDir: the outer index is 0 for a negative column sign and
        /// 1 for a positive one, and the inner index is the row sign shifted from -1..1 to 0..2.
        /// </summary>
        private static readonly CellCoordinates[][] _directions = new[]
        {
            new[]
            {
                new CellCoordinates(-1, 0),
                new CellCoordinates(0, -1),
                new CellCoordinates(-1, 1)
            },
            new[]
            {
                new CellCoordinates(1, 0),
                new CellCoordinates(0, 1),
                new CellCoordinates(1, 1)
            }
        };

        private readonly IBattleSimulation _simulation;
        private readonly Graph<CellData, CellCoordinates, ParticipantRef> _graph;
        private readonly PathFinder<CellData, CellCoordinates, ParticipantRef> _pathFinder;
        /// <summary>
        /// Reach of the whole layout, or 0 for an empty grid; radius queries at or beyond it fall
        /// back to scanning everything.
        /// </summary>
        private readonly int _extent;
        /// <summary>
        /// Bumped by every occupancy change. GridPath stamps and the cached path tree are compared
        /// against it, so any change invalidates both.
        /// </summary>
        private ulong _version;

        /// <summary>
        /// Mirror of the occupants stored on graph nodes; every add, remove and move writes both so
        /// they stay in step.
        /// </summary>
        private Dictionary<ParticipantRef, CellCoordinates> _participantRefCellIndex;

        private static readonly float sqrt3 = (float) Math.Sqrt(3);
        /// <summary>
        /// Single cached tree, valid only for the grid version in _pathTreeGridVersion, its own
        /// root node and its own participant payload.
        /// </summary>
        private ShortestPathTree<CellData, CellCoordinates, ParticipantRef> _pathTree;
        private ulong _pathTreeGridVersion;

        public HexGrid(IBattleSimulation simulation, int radius)
            : this(simulation, CellPattern.Hex(radius).cells)
        {
        }

        public HexGrid(IBattleSimulation simulation, int rows, int cols)
            : this(simulation, CellPattern.Square(rows, cols).cells)
        {
        }

        /// <summary>
        /// Default cells are Ground; the second CellData argument is 1 for rows above 0, and for
        /// rows at or below 0 it is -1 when row minus column parity is still non-negative,
        /// otherwise 0. For example, column 0 row 0 gives -1, column 1 row 0 gives 0, and row -2
        /// gives 0.
        /// </summary>
        public HexGrid(IBattleSimulation simulation, IEnumerable<CellCoordinates> cells)
            : this(simulation, cells.ToDictionary(cell => cell,
                cell => new CellData(CellType.Ground, cell.Row <= 0 ? (cell.Row - (cell.Column & 1) >= 0 ? -1 : 0) : 1, -1)))
        {
        }

        public HexGrid(IBattleSimulation simulation, GridDefinition definition)
            : this(simulation, definition.cells)
        {
        }

        public HexGrid(IBattleSimulation simulation, IEnumerable<CellDefinition> definitions)
            : this(simulation, definitions.ToDictionary(d => new CellCoordinates(d.column, d.row), d => new CellData(d)))
        {
        }

        private HexGrid(IBattleSimulation simulation, IEnumerable<KeyValuePair<CellCoordinates, CellData>> cells)
        {
            _simulation = simulation;
            // The builder calls GetNeighbors for each added cell and ConnectionCostCalculator for
            // each connection it makes.
            var builder = new GraphBuilder<CellData, CellCoordinates, ParticipantRef>(GetNeighbors, ConnectionCostCalculator, CellComparer.Default, CellComparer.Default);

            foreach (var kv in cells)
            {
                float x, y, z;
                // Positions are stored at unit size; GetCellPosition scales them later.
                GetCellCoordinates(kv.Key, 1, out x, out y, out z);
                builder.Add(kv.Key, x, y, z, kv.Value);
            }

            _graph = builder.Build();

            Cells = _graph.nodes.Select(n => n.label).ToArray();
            _extent = Cells.Any() ? new RangePattern(new CellPattern(Cells)).reach : 0;

            // NodeFilter and the heuristic read this instance's state, so the path finder answers
            // for this grid's occupancy.
            _pathFinder = new PathFinder<CellData, CellCoordinates, ParticipantRef>(NodeFilter, NodeCostHeuristic, true);

            _participantRefCellIndex = new Dictionary<ParticipantRef, CellCoordinates>();
        }

        /// <summary>
        /// Clone path: the graph goes through its own Clone and the participant index is copied
        /// into a new dictionary, so membership changes on one grid do not touch the other's index.
        /// Cells and the path finder object are shared by reference.
        /// </summary>
        private HexGrid(IBattleSimulation simulation, HexGrid other)
        {
            _simulation = simulation;
            _graph = (Graph<CellData, CellCoordinates, ParticipantRef>) other._graph.Clone();
            Cells = other.Cells;
            _pathFinder = other._pathFinder;
            _participantRefCellIndex = new Dictionary<ParticipantRef, CellCoordinates>(other._participantRefCellIndex);
            _extent = other._extent;
            _version = other._version;
            _pathTree = other._pathTree != null ? (ShortestPathTree<CellData, CellCoordinates, ParticipantRef>) other._pathTree.Clone() : null;
            _pathTreeGridVersion = other._pathTreeGridVersion;
        }

        public event Action<ParticipantRef, CellCoordinates> ParticipantAdded;
        public event Action<ParticipantRef, CellCoordinates> ParticipantRemoved;
        public event Action<ParticipantRef, GridPath, CellCoordinates> ParticipantMoved;

        public IEnumerable<CellCoordinates> Cells { get; private set; }
        public int Extent => _extent;
        public int Directions => 6;

        public IGrid Clone(IBattleSimulation simulation)
        {
            return new HexGrid(simulation, this);
        }

        private IEnumerable<CellCoordinates> GetNeighbors(GraphBuilder<CellData, CellCoordinates, ParticipantRef> builder, CellCoordinates cell, float x, float y, float z, CellData data)
        {
            // High obstacles get no outgoing connections, and AddNeighbor keeps them out as
            // targets too, so paths never enter or leave them.
            if (data.type == CellType.HighObstacle)
            {
                return null;
            }

            var neighbors = new List<CellCoordinates>(6);

            // 奇数の列は半行分ずれている
            if ((cell.Column & 1) == 0)
            {
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column + 1, cell.Row + 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column, cell.Row + 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column - 1, cell.Row + 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column - 1, cell.Row));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column, cell.Row - 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column + 1, cell.Row));
            }
            else
            {
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column + 1, cell.Row));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column, cell.Row + 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column - 1, cell.Row));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column - 1, cell.Row - 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column, cell.Row - 1));
                AddNeighbor(builder, neighbors, new CellCoordinates(cell.Column + 1, cell.Row - 1));
            }

            return neighbors;
        }

        private static void AddNeighbor(GraphBuilder<CellData, CellCoordinates, ParticipantRef> builder, List<CellCoordinates> neighbors, CellCoordinates neighbor)
        {
            CellData neighBorData;
            // Coordinates outside the layout have no node and are skipped, which trims neighbours
            // at the grid border.
            if (!builder.GetNodeData(neighbor, out neighBorData))
            {
                return;
            }

            if (neighBorData.type == CellType.HighObstacle)
            {
                return;
            }

            neighbors.Add(neighbor);
        }

        private static void GetCellCoordinates(CellCoordinates cell, float cellSize, out float x, out float y, out float z)
        {
            var axialCoordinates = cell.Axial;
            // Flat-top axial layout: x = 1.5·q·size and z = √3·(r + q/2)·size. For example, q=2,
            // r=-1 and size 1 give x=3 and z=0.
            x = cellSize * (3 / 2f * axialCoordinates.q);
            y = 0;
            z = cellSize * (sqrt3 * (axialCoordinates.r + axialCoordinates.q / 2f));
        }

        private static float ConnectionCostCalculator(CellCoordinates fromLabel, float fromX, float fromY, float fromZ, CellData fromData, CellCoordinates toLabel, float toX, float toY, float toZ, CellData toData)
        {
            // Uses the same cube metric as NodeCostHeuristic, so the heuristic and the real step
            // costs are measured alike.
            return CubeCoordinates.ManhattanDistance(fromLabel.Cube, toLabel.Cube);
        }

        public CellCoordinates GetCell(int column, int row)
        {
            return new CellCoordinates(column, row);
        }

        public CellCoordinates GetCell(Vector3 position, float cellSize)
        {
            // Inverse of GetCellCoordinates, rounding q and r separately. For example, position
            // (3, 0, 0) at size 1 gives q=round(2)=2 and r=round(-1)=-1, the cell placed there
            // above.
            var q = (int) Math.Round(position.x * 2f / 3f / cellSize);
            var r = (int) Math.Round((-position.x / 3f + sqrt3 / 3f * position.z) / cellSize);

            return new CellCoordinates(new AxialCoordinates(q, r));
        }

        public CellCoordinates GetCell(ParticipantRef participantRef)
        {
            CellCoordinates cell;
            if (!_participantRefCellIndex.TryGetValue(participantRef, out cell))
            {
                // Asking about a participant that is not on the grid is an error here, not a Null
                // result.
                throw new IndexOutOfRangeException(string.Format("Participant {0} not found!", participantRef));
            }
            return cell;
        }

        public CellCoordinates GetCellAtDistance(CellCoordinates start, CellCoordinates direction, int distance)
        {
            // Scales the direction in axial form and then adds it to start. A direction of axial
            // (1,0) with distance 3 becomes axial (3,0) before the addition.
            var scaledDirection = new AxialCoordinates(direction.Axial.q * distance, direction.Axial.r * distance);
            var targetCell = new CellCoordinates(scaledDirection);
            var represetative = start + targetCell;

            return represetative;
        }

        /// <summary>
        /// セル座標で視線をとおす
        /// </summary>
        public IEnumerable<CellCoordinates> GetCellsInLineOfSight(CellCoordinates from, CellCoordinates to)
        {
            // The node count caps the number of steps, so a walk that never reaches the target
            // throws instead of looping forever.
            return GetCellsInLineOfSight(from, to, _graph.nodes.Length);
        }

        private static IEnumerable<CellCoordinates> GetCellsInLineOfSight(CellCoordinates from, CellCoordinates to, int timeout)
        {
            var dq = to.Column - from.Column;
            var qSign = Math.Sign(dq);
            var qStep = Math.Abs(dq);

            // Row difference is doubled and corrected by each column's parity because odd columns
            // sit half a row lower. Abs is needed because C# gives -1 for a negative odd column %
            // 2.
            var ddr = 2 * (to.Row - from.Row) - Math.Abs(to.Column % 2) + Mathf.Abs(from.Column % 2);
            var rSign = Math.Sign(ddr);
            var rStep = Math.Abs(ddr);
            // A level line still needs a non-zero row sign, because GetDir rejects 0 as its first
            // argument and rSign is passed there.
            if (rSign == 0)
            {
                rSign = 1;
            }

            var current = from;
            var error = -2 * rStep;
            // The start cell is yielded first and the target last. Since this is an iterator, the
            // timeout exception only surfaces while the caller enumerates.
            yield return current;

            var iterations = 0;
            while (current != to)
            {
                if (++iterations > timeout)
                {
                    throw new TimeoutException("Something is wrong with the algorithm!");
                }

                CellCoordinates dir;
                // The error term chooses among the step directions each iteration. For example,
                // with qStep 2 and rStep 0 it starts at 0, steps with GetDir(qSign, -rSign) and
                // drops to -6, then climbs back to 0 and steps with GetDir(qSign, rSign).
                if (error >= 0)
                {
                    dir = GetDir(qSign, -rSign);
                    error -= 3 * qStep + 3 * rStep;
                }
                else
                {
                    error += 3 * qStep;
                    if (error > -rStep)
                    {
                        dir = GetDir(qSign, rSign);
                        error -= 3 * rStep;
                    }
                    else if (error < -3 * rStep)
                    {
                        dir = GetDir(-qSign, rSign);
                        error += 3 * rStep;
                    }
                    else
                    {
                        dir = GetDir(rSign, 0);
                        error += 3 * qStep;
                    }
                }
                current += dir;
                yield return current;
            }
        }

        public CellCoordinates GetOpposingCell(CellCoordinates start, CellCoordinates center)
        {
            // Reflects start through center in cube coordinates, giving end = 2·center − start.
            // Start (0,0,0) with center (1,-1,0) gives (2,-2,0).
            var dq = center.Cube.x - start.Cube.x;
            var dr = center.Cube.y - start.Cube.y;
            var ds = center.Cube.z - start.Cube.z;
            var endQ = center.Cube.x + dq;
            var endR = center.Cube.y + dr;
            var endS = center.Cube.z + ds;
            var cube = new CubeCoordinates(endQ, endR, endS);
            return new CellCoordinates(cube);
        }

        private static CellCoordinates GetDir(int i, int j)
        {
            // i must be exactly -1 or 1, and j must be in -1..1. GetDir(-1, 1) reads
            // _directions[0][2], which is (-1, 1).
            if (i == 0 || i > 1 || i < -1)
            {
                throw new ArgumentOutOfRangeException(string.Format("i == {0}", i));
            }

            if (j < -1 || j > 1)
            {
                throw new ArgumentOutOfRangeException(string.Format("j == {0}", j));
            }

            if (i < 0)
            {
                i = 0;
            }

            ++j;
            return _directions[i][j];
        }

        public CellType GetCellType(CellCoordinates cell)
        {
            Node<CellData, CellCoordinates> node;
            if (!_graph.TryGetNode(cell, out node))
            {
                // Coordinates outside the layout report Invalid instead of throwing.
                return CellType.Invalid;
            }

            return node.data.type;
        }


        public Vector3 GetCellPosition(CellCoordinates cell, float cellSize)
        {
            Node<CellData, CellCoordinates> node;
            if (!_graph.TryGetNode(cell, out node))
            {
                // Unknown cells return zero, which is also the position of axial (0,0), so callers
                // cannot tell the two apart from the result.
                return Vector3.zero;
            }

            return new Vector3(node.x * cellSize, node.y * cellSize, node.z * cellSize);
        }

        public ParticipantRef GetCellOccupant(CellCoordinates cell)
        {
            Node<CellData, CellCoordinates> node;
            if (!_graph.TryGetNode(cell, out node))
            {
                return ParticipantRef.Null;
            }

            return node.data.occupant;
        }

        public bool IsCellFree(CellCoordinates cell, ParticipantRef participantRef)
        {
            Node<CellData, CellCoordinates> node;
            if (!_graph.TryGetNode(cell, out node))
            {
                return false;
            }

            return IsCellFree(node, participantRef);
        }

        private bool IsCellFree(Node<CellData, CellCoordinates> node, ParticipantRef participantRef)
        {
            //資格のない人が乗っていてはいないOK
            if (node.data.occupant != ParticipantRef.Null && node.data.occupant != participantRef)
            {
                return false;
            }

            if (node.data.type == CellType.Ground)
            {
                return true;
            }

            if (node.data.type == CellType.Pit)
            {
                // Terrain other than Ground asks the simulation for the participant's stats, so
                // participantRef must resolve there. Pits accept only flying, non-stunned
                // participants; low obstacles accept any flyer; all other types refuse.
                var participant = _simulation.GetParticipant(participantRef);
                var flying = participant.Stats.Flying;
                return flying && !SkillEffectChecker.IsStunned(participant);
            }

            if (node.data.type == CellType.LowObstacle)
            {
                var participant = _simulation.GetParticipant(participantRef);
                return participant.Stats.Flying;
            }

            return false;
        }

        public int GetCellArea(int radius)
        {
            // area = a * n(n + 1) + 1
            var n = (radius * (radius + 1)) / 2;
            return 1 + (n * Directions);
        }

        public CellCoordinates AddParticipant(ParticipantRef participantRef)
        {
            if (_participantRefCellIndex.ContainsKey(participantRef))
            {
                throw new Exception("Can't add a participant that is already added to the grid.");
            }

            // Only free spawn cells of the participant's team qualify. Sorting by
            // false-before-true puts the exact slot match first, then cells with negative slot
            // ids, then other slots. For slot 2 with free slots 2, -1 and 0, the order is 2, -1,
            // 0.
            var spawnPoints = _graph.nodes.Where(n => n.data.spawnPointTeamId == participantRef.teamId && n.data.occupant == ParticipantRef.Null).OrderBy(n => n.data.slotId != participantRef.slotId).ThenBy(n => n.data.slotId >= 0);
            if (!spawnPoints.Any())
            {
                throw new Exception(string.Format("Can't find available spawn point for {0}", participantRef));
            }

            var node = spawnPoints.First();

            var spawnCell = node.label;
            // Node and index are written together before the version bump, so event handlers
            // already see the new state.
            node.data.occupant = participantRef;
            _participantRefCellIndex[participantRef] = spawnCell;
            _version++;
            if (ParticipantAdded != null)
            {
                ParticipantAdded(participantRef, spawnCell);
            }

            return spawnCell;
        }

        public bool RemoveParticipant(ParticipantRef participantRef)
        {
            CellCoordinates cell;
            if (!_participantRefCellIndex.TryGetValue(participantRef, out cell))
            {
                return false;
            }

            _participantRefCellIndex.Remove(participantRef);
            _graph.GetNode(cell).data.occupant = ParticipantRef.Null;
            _version++;
            if (ParticipantRemoved != null)
            {
                ParticipantRemoved(participantRef, cell);
            }

            return true;
        }

        public void MoveParticipant(ParticipantRef participantRef, GridPath path)
        {
            // A path found before any later add, remove or move carries an older version and is
            // refused.
            if (path.gridVersion != _version)
            {
                throw new InvalidOperationException(string.Format("Can't move a participantRef with an expired path! Path:{0} Grid:{1}", path.gridVersion, _version));
            }

            // A path of fewer than two cells leaves the grid untouched, including its version.
            if (path.cells.Length < 2)
            {
                return;
            }

            var start = path.cells[0];
            var startNode = _graph.GetNode(start);
            if (startNode.data.occupant != participantRef)
            {
                throw new InvalidOperationException("Can't move a participantRef from a cell it's not currently in!");
            }

            startNode.data.occupant = ParticipantRef.Null;

            // Only the destination is checked for being free; the cells in between are trusted as
            // found by FindPath.
            var destination = path.cells[path.cells.Length - 1];
            var destinationNode = _graph.GetNode(destination);
            if (!IsCellFree(destinationNode, participantRef))
            {
                throw new InvalidOperationException("Can't move a participantRef into a cell that is not currently free!");
            }

            destinationNode.data.occupant = participantRef;
            _participantRefCellIndex[participantRef] = destination;
            _version++;
            if (ParticipantMoved != null)
            {
                ParticipantMoved(participantRef, path, destination);
            }
        }

        public void RelocateParticipant(ParticipantRef participantRef, CellCoordinates target)
        {
            var startNode = _graph.GetNode(GetCell(participantRef));
            if (startNode.data.occupant != participantRef)
            {
                throw new InvalidOperationException("Can't move a participantRef from a cell it's not currently in!");
            }

            startNode.data.occupant = ParticipantRef.Null;

            var destinationNode = _graph.GetNode(target);
            // Pits skip the IsCellFree rule, so a relocation may drop a non-flying participant
            // into a pit. Every other cell must be free in the usual sense, and a cell held by
            // someone else always fails.
            if ((destinationNode.data.occupant != ParticipantRef.Null && destinationNode.data.occupant != participantRef)
                || (destinationNode.data.type != CellType.Pit && !IsCellFree(destinationNode, participantRef)))
            {
                throw new InvalidOperationException("Can't move a participantRef into a cell that is not currently free!");
            }

            destinationNode.data.occupant = participantRef;
            _participantRefCellIndex[participantRef] = target;
            _version++;
            if (ParticipantMoved != null)
            {
                // There is no path for a relocation, so handlers receive GridPath.Null.
                ParticipantMoved(participantRef, GridPath.Null, target);
            }
        }

        private bool NodeFilter(Node<CellData, CellCoordinates> node, ParticipantRef participantRef)
        {
            // Returns true exactly when IsCellFree is false, i.e. for cells that are occupied by
            // someone else or impassable for this participant.
            return !IsCellFree(node, participantRef);
        }

        //斜めの移動を許可しないのでマンハッタン距離
        private static float NodeCostHeuristic(Node<CellData, CellCoordinates> from, Node<CellData, CellCoordinates> to, ParticipantRef payload)
        {
            var p1 = from.label;
            var c1 = p1.Cube;
            var p2 = to.label;
            var distance = CubeCoordinates.ManhattanDistance(c1, p2.Cube);

            return distance;
        }

        public GridPath FindPath(ParticipantRef participantRef, CellCoordinates from, CellCoordinates to, int maxDistance = -1)
        {
            int fromIndex;
            if (!_graph.TryGetNodeIndex(from, out fromIndex))
            {
                return GridPath.Null;
            }

            // The tree is built or reused from the start cell before the target is looked up, so
            // an off-grid target still refreshes the cache.
            var pathTree = GetPathTree(participantRef, fromIndex);

            int toIndex;
            if (!_graph.TryGetNodeIndex(to, out toIndex))
            {
                return GridPath.Null;
            }

            var path = pathTree.GetPath(toIndex);
            if (path.IsEmpty)
            {
                return GridPath.Null;
            }

            IEnumerable<Connection> waypoints;
            if (maxDistance < 0)
            {
                waypoints = path.waypoints;
            }
            else
            {
                // The first waypoint is the start cell, as MoveParticipant expects, so maxDistance
                // 2 keeps three cells: the start and two steps.
                waypoints = path.waypoints.Take(maxDistance + 1);
            }

            var cells = waypoints.Select(w => _graph.nodes[w.toIndex].label).ToArray();

            // Stamped with the current version so MoveParticipant can reject it after any later
            // change.
            return new GridPath(_version, cells);
        }

        private ShortestPathTree<CellData, CellCoordinates, ParticipantRef> GetPathTree(ParticipantRef participantRef)
        {
            // Throws KeyNotFoundException for a participant that is not on the grid.
            return GetPathTree(participantRef, _participantRefCellIndex[participantRef]);
        }

        private ShortestPathTree<CellData, CellCoordinates, ParticipantRef> GetPathTree(ParticipantRef participantRef, CellCoordinates from)
        {
            var fromIndex = _graph.GetNodeIndex(from);
            return GetPathTree(participantRef, fromIndex);
        }

        private ShortestPathTree<CellData, CellCoordinates, ParticipantRef> GetPathTree(ParticipantRef participantRef, int fromIndex)
        {
            // The cache is rebuilt whenever the grid version, the root node or the participant
            // differs, since occupancy and terrain rules depend on all three.
            if (_pathTree == null || _pathTreeGridVersion != _version || _pathTree.rootNodeIndex != fromIndex || _pathTree.payload != participantRef)
            {
                _pathTree = _pathFinder.GenerateShortestPathTree(_graph, fromIndex, -1, participantRef);
                _pathTreeGridVersion = _version;
            }

            return _pathTree;
        }

        public IEnumerable<CellCoordinates> GetFreeCellsAround(ParticipantRef participantRef, CellCoordinates origin, int radius = -1)
        {
            if (radius < 0 || radius >= _extent)
            {
                // Radius is negative or reaches the grid's extent, so every cell is scanned. Both
                // branches are lazy, so freeness is read when the caller enumerates.
                return Cells.Where(c => IsCellFree(c, participantRef));
            }

            var pattern = CellPattern.Hex(radius);
            var cells = pattern.Translate(origin);
            // Pattern cells that fall outside the layout have no node, so IsCellFree drops them.
            return cells.cells.Where(c => IsCellFree(c, participantRef));
        }

        public IEnumerable<CellPatternTransform> GetValidPatternTransforms(ParticipantRef participantRef, CellCoordinates origin, CellPattern pattern)
        {
            if (pattern.origin != CellCoordinates.zero)
            {
                // Checked here, outside the iterator, so a bad pattern throws at call time instead
                // of at first enumeration.
                throw new InvalidOperationException("Pattern origin need to be origin");
            }

            return GetValidPatternTransformsCoroutine(participantRef, origin, pattern);
        }

        private IEnumerable<CellPatternTransform> GetValidPatternTransformsCoroutine(ParticipantRef participantRef, CellCoordinates origin, CellPattern pattern)
        {
            // Six turns: 0, 60, … 300 degrees.
            for (var rotation = 0f; rotation < 360; rotation += 60)
            {
                var rotatedPattern = pattern.Rotate(rotation);
                for (var i = 0; i < rotatedPattern.cells.Length; i++)
                {
                    // Each rotated cell is tried as the one landing on origin; only the resulting
                    // offset cell is tested for freeness, not the pattern's other cells.
                    var offset = origin - rotatedPattern.cells[i];
                    if (!IsCellFree(offset, participantRef))
                    {
                        continue;
                    }

                    yield return new CellPatternTransform(offset, rotation);
                }
            }
        }

        public IEnumerable<ParticipantRef> GetParticipantsAround(CellCoordinates cell, int radius = -1)
        {
            if (radius < 0 || radius >= _extent)
            {
                // Returns the dictionary's live key collection, so later adds and removes show
                // through it.
                return _participantRefCellIndex.Keys;
            }
            return _participantRefCellIndex.Where(kv => cell.GetDistanceTo(kv.Value) <= radius).Select(kv => kv.Key);
        }

        public bool IsInSight(ParticipantRef source, CellCoordinates sourceCell, ParticipantRef target)
        {
            var targetCell = GetCell(target);
            // Uses the effective team from SkillEffectChecker, which can differ from the teamId
            // stored in the source's own ref.
            var sourceTeamId = SkillEffectChecker.GetEffectiveTeamID(source, _simulation);
            // The endpoints are excluded so that the source and target never block themselves.
            // Off-grid cells on the line report no occupant and the Invalid type, so they never
            // block.
            var cells = GetCellsInLineOfSight(sourceCell, targetCell).Except(new[] { sourceCell, targetCell });

            var blocked = cells.Any(c =>
            {
                var occupant = GetCellOccupant(c);
                if (occupant != ParticipantRef.Null && occupant.teamId != sourceTeamId) //視線をさえぎるのは他チームのやつだけです
                {
                    return true;
                }

                var type = GetCellType(c);
                return type == CellType.HighObstacle;
            });
            return !blocked;
        }
    }
}
