/*
 * Base for screens: update and the offset draw do nothing by default. The non-virtual two-argument
 * draw always calls the offset overload with 0, so subclasses override only that overload.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace FindTeddy
{
    //Using base class to avoid interface method issues with self-referential values
    public abstract class ScreenBaseClass
    {
        public virtual void update(GameTime gameTime, InputStates inputStates)
        {
        }
        public void draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            draw(gameTime, spriteBatch, 0);
        }
        public virtual void draw(GameTime gameTime, SpriteBatch spriteBatch, int x_offset)
        {
        }
    }
}
