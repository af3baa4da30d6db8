using System;
using System.Collections.Generic;
using System.Linq;

namespace QuareVel.JobManagement.Services
{
    /// <summary>
    ///     Implements a node of a generic directed graph.
    /// </summary>
    /// <typeparam name="T1">Generic type for id.</typeparam>
    /// <typeparam name="T2">Generic type for content.</typeparam>
    public class Node<T1, T2>
    {
        /// <summary>
        ///     Id.
        /// </summary>
        public T1 Id
        {
            get;
            set;
        }

        /// <summary>
        ///     Content.
        /// </summary>
        public T2 Content
        {
            get;
            set;
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="id">Gets set to the property <see cref="Id" />.</param>
        /// <param name="content">Gets set to the property <see cref="Content" />.</param>
        /// <exception cref="ArgumentNullException">If argument <paramref name="id" /> has the value null.</exception>
        /// <exception cref="ArgumentNullException">If argument <paramref name="content" /> has the value null.</exception>
        public Node(T1 id, T2 content)
        {
            // The cast to object lets the null check compile for any T1, including value types; a
            // value-type id is never null, so this check only rejects null references.
            if (null == (object)id)
            {
                throw new ArgumentNullException(nameof(id));
            }

            // Same rule for content: nodes never hold a null id or content, so GetNode can call
            // Equals on ids without a null guard on the node side.
            if (null == (object)content)
            {
                throw new ArgumentNullException(nameof(content));
            }

            Id = id;
            Content = content;
        }
    }

    /// <summary>
    ///     <para>
    ///     Implements a directed edge.
    ///     Link       : https://en.wikipedia.org/wiki/Directed_graph .
    ///     </para>
    ///     <para>
    ///     X :: Graph Edge ::= (source : Node, destination : Node) : Node | Node  ∈ Node ∧ Node -> Node
    ///     </para>
    /// </summary>
    /// <typeparam name="T1">Generic type for id.</typeparam>
    /// <typeparam name="T2">Generic type for content.</typeparam>
    public class Edge<T1, T2>
    {
        /// <summary>
        ///     Source.
        /// </summary>
        public Node<T1, T2> Source
        {
            get;
            set;
        }

        /// <summary>
        ///     Destination.
        /// </summary>
        public Node<T1, T2> Destination
        {
            get;
            set;
        }

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="source">Gets set to the property <see cref="Source" />.</param>
        /// <param name="destination">Gets set to the property <see cref="Destination" />.</param>
        /// <exception cref="System.ArgumentNullException"> If argument <paramref name="source" /> has the value null.</exception>
        /// <exception cref="System.ArgumentNullException"> If argument <paramref name="destination" /> has the value null.</exception>
        public Edge(Node<T1, T2> source, Node<T1, T2> destination)
        {
            Source = source ?? throw new ArgumentNullException(nameof(source));
            Destination = destination ?? throw new ArgumentNullException(nameof(destination));
        }
    }

    /// <summary>
    ///     Implements a generic directed graph.
    ///     Ref       : https://msdn.microsoft.com/en-us/library/dd465160.aspx .
    /// </summary>
    /// <typeparam name="T1">Generic type for id.</typeparam>
    /// <typeparam name="T2">Generic type for content.</typeparam>
    public class Digraph<T1, T2>
    {
        #region Fields

        /// <summary>
        ///     Dictionary with adjacency list.
        ///     Key is the vertices of graph and value is the list of all edges.
        /// </summary>
        private readonly Dictionary<Node<T1, T2>, List<Node<T1, T2>>> _dictionary
            = new Dictionary<Node<T1, T2>, List<Node<T1, T2>>>();

        #endregion Fields

        /// <summary>
        ///     Adds a node to the graph.
        /// </summary>
        /// <param name="node">Node to add.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="node" /> must not be null.</exception>
        public void AddNode(Node<T1, T2> node)
        {
            if (null == node)
            {
                throw new ArgumentNullException(nameof(node));
            }

            // Adding an existing node is a no-op, so the node keeps its outgoing list. Node does
            // not override Equals, so two nodes with the same id are still two distinct keys.
            if (_dictionary.ContainsKey(node))
            {
                return;
            }

            _dictionary.Add(node, new List<Node<T1, T2>>());
        }

        /// <summary>
        ///     Adds an edge related to a source and destination node.
        /// </summary>
        /// <param name="edge">Edge to add.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="edge" /> must not be null.</exception>
        /// <exception cref="ArgumentNullException">Parameter Source must not be null.</exception>
        /// <exception cref="ArgumentNullException">Parameter Destination must not be null.</exception>
        /// <exception cref="InvalidOperationException">Parameter Source not found.</exception>
        public void AddEdge(Edge<T1, T2> edge)
        {
            if (null == edge)
            {
                throw new ArgumentNullException(nameof(edge));
            }

            if (null == edge.Source)
            {
                throw new ArgumentNullException(nameof(edge.Source));
            }

            if (null == edge.Destination)
            {
                throw new ArgumentNullException(nameof(edge.Destination));
            }

            // Only the source must already be in the graph; the destination may be a node that was
            // never added, and then GetNodes will not list it.
            if (!_dictionary.ContainsKey(edge.Source))
            {
                throw new InvalidOperationException(nameof(edge.Source));
            }

            // Duplicate edges are skipped by reference comparison on the destination, so each
            // source holds at most one entry per destination instance. The != false form also
            // returns when the list is null.
            if (null == _dictionary[edge.Source]
                || _dictionary[edge.Source]?.Any(dest => dest == edge.Destination) != false)
            {
                return;
            }

            _dictionary[edge.Source]?.Add(edge.Destination);
        }

        /// <summary>
        ///     Gets all nodes on the graph.
        /// </summary>
        /// <returns>An enumerable of nodes.</returns>
        public IEnumerable<Node<T1, T2>> GetNodes() =>
            _dictionary.Keys.ToList();

        /// <summary>
        ///     Gets a node by <paramref name="id" />.
        /// </summary>
        /// <param name="id">Id.</param>
        /// <returns>A node found based on id or null.</returns>
        public Node<T1, T2> GetNode(T1 id) =>
            _dictionary.Keys.FirstOrDefault(n => null != n && id.Equals(n.Id));

        /// <summary>
        ///     Gets the content of a node based on its id.
        /// </summary>
        /// <param name="id">Id of the node to get content.</param>
        /// <returns>An enumerable of directed nodes.</returns>
        public IEnumerable<Node<T1, T2>> GetContent(T1 id)
        {
            // GetNode throws NullReferenceException when id is null, because it calls id.Equals.
            // With several nodes sharing an id, the first key in dictionary order wins.
            var node = GetNode(id);

            // An unknown id gives an empty list rather than null, so callers can enumerate without
            // checking.
            if (node is null || !_dictionary.ContainsKey(node))
            {
                return new List<Node<T1, T2>>();
            }

            // This returns the live adjacency list, not a copy, so later AddEdge calls show up in
            // an enumeration the caller still holds.
            return _dictionary[node];
        }
    }
}
